/*
 * Activity states and answer-change rules, numbered from zero in declared order.
 */
namespace table
{
    public enum KfqyActivityState
    {
        Inactive,
        Active,
        End,
    }

    public enum KfqyAnswerState
    {
        Unlimited,
        OnlyOnceTime,
        CantChange,
    }
}
