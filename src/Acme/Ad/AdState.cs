/*
 * Five named ad states, numbered implicitly from 0 in declared order.
 */
namespace Acme.Ad
{
    public enum AdState
    {
        Idle,
        Loading,
        Ready,
        Failed,
        Dismiss
    }
}
