namespace Monitor.Rule
{
    /// <summary>
    /// 自定义验证 委托
    /// </summary>
    /// <param name="src"></param>
    /// <returns></returns>
    public delegate bool CustomVerifyHandle(object src);
}
