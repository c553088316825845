namespace COBox.COBox配置程序.业务层
{
    /// <summary>从站PDO列表中行的种类</summary>
    public enum DeviceSRowType
    {
        /// <summary>
        /// The underlying values follow declaration order, so PdoRow is 0 and ObjRow is 1.
        /// </summary>
        PdoRow,     //PDO行
        ObjRow,     //PDO映射的对象行
    }
}
