/*
 * Three boolean combining operators: and, or, exclusive or.
 */
namespace Cola
{
    public enum LogicOperator
    {
        And,
        Or,
        Xor,
    }
}
