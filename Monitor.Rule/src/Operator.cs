namespace Monitor.Rule
{
    /// <summary>
    /// 比较符枚举
    /// </summary>
    public enum Operator
    {
        /// <summary>
        /// ==
        /// </summary>
        Equal = 0,
        /// <summary>
        /// !=
        /// </summary>
        NotEqual = 1,
        /// <summary>
        /// >
        /// </summary>
        GreaterThan = 2,
        /// <summary>
        /// <
        /// </summary>
        LessThan = 3,
        /// <summary>
        /// >=
        /// </summary>
        GreaterThanOrEqual = 4,
        /// <summary>
        /// <=
        /// </summary>
        LessThanOrEqual = 5,
        /// <summary>
        /// ==多个
        /// </summary>
        FoundIn = 6,
        /// <summary>
        /// !=多个
        /// </summary>
        NotFoundIn = 7,
        /// <summary>
        /// 包含
        /// </summary>
        Like = 8,
        /// <summary>
        /// 自定义验证
        /// </summary>
        CustomVerify = 9,
        // Monitor.BLL.Common 的规则属性使用的写法
        Custom = CustomVerify,
        Default_True = Equal,
        Default_False = NotEqual,
        Default_GreaterThan = GreaterThan,
        Default_LessThan = LessThan,
        MoreThan = GreaterThan,
        Greater = GreaterThan,
        GreaterEq = GreaterThanOrEqual,
        Less = LessThan,
        LessEq = LessThanOrEqual
    }
}
