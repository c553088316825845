namespace COBox.COBox配置程序.业务层
{
    /// <summary>流对象编号：COBox配置请求的种类</summary>
    public enum SO_Type
    {
        /// <summary>
        /// Starts at 1, so the following members take the values 2 to 5 in the order listed.
        /// </summary>
        SO_Cfg = 1,     //配置下载/上传
        SO_Start,       //启动网络
        SO_Stop,        //停止网络
        SO_SdoRead,     //读SDO
        SO_SdoWrite,    //写SDO
    }
}
