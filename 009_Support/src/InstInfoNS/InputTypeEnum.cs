namespace Support.InstInfoNS
{
    public enum InputTypeEnum
    {
        /// <summary>
        /// 无效类型
        /// </summary>
        None,
        /// <summary>
        /// 常开
        /// </summary>
        NormalON,
        /// <summary>
        /// 常闭
        /// </summary>
        NormalOFF,
        /// <summary>
        /// 字等于
        /// </summary>
        Equal,
        /// <summary>
        /// 字不等于
        /// </summary>
        NotEqual,
        /// <summary>
        /// 字小于
        /// </summary>
        Little,
        /// <summary>
        /// 字大于
        /// </summary>
        Great,
        /// <summary>
        /// 字大于等于
        /// </summary>
        GreatEqual,
        /// <summary>
        /// 字小于等于
        /// </summary>
        LittleEqual,
        /// <summary>
        /// 直接常开
        /// </summary>
        DirectON,
        /// <summary>
        /// 直接常闭
        /// </summary>
        DirectOFF,
        /// <summary>
        /// 上升沿
        /// </summary>
        UpPulse,
        /// <summary>
        /// 下降沿
        /// </summary>
        DownPulse,
        /// <summary>
        /// 双字等于
        /// </summary>
        DWEqual,
        /// <summary>
        /// 双字不等于
        /// </summary>
        DWNotEqual,
        /// <summary>
        /// 双字小于
        /// </summary>
        DWLittle,
        /// <summary>
        /// 双字大于
        /// </summary>
        DWGreat,
        /// <summary>
        /// 双字大于等于
        /// </summary>
        DWGreatEqual,
        /// <summary>
        /// 双字小于等于
        /// </summary>
        DWLittleEqual,
        /// <summary>
        /// 置位
        /// </summary>
        SetON,
        /// <summary>
        /// 复位
        /// </summary>
        ResetOFF,
    }
}
