namespace MelteTor.Common
{
    /// <summary>
    /// 两个参数的委托
    /// </summary>
    public delegate void Action<T1, T2>(T1 arg1, T2 arg2);
}
