/// <summary>
/// A plain class that exists once, created on first use.
/// </summary>
public class MySingleton<T> where T : class, new()
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new T();
            }
            return instance;
        }
    }
}
