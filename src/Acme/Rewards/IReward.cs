namespace Acme.Rewards
{
    /// <summary>
    /// Marks something a reward controller hands out.
    /// </summary>
    public interface IReward
    {
    }
}
