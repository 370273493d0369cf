namespace Monitor.Rule
{
    /// <summary>
    /// 规则 关系
    /// </summary>
    public enum RulesOperator
    {
        /// <summary>
        /// and
        /// </summary>
        ALL = 0,
        /// <summary>
        /// 或
        /// </summary>
        Any = 1,
        And = ALL,
        Or = Any
    }
}
