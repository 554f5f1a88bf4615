namespace GameEvent
{
    /// <summary>
    /// State of the money purchase activity; HaveThisActive is 1 while the server runs it.
    /// </summary>
    public class MoneyPurchaseMSG
    {
        public static int HaveThisActive;
    }
}
