/// <summary>
/// Called with the pool of the asset asked for, or null when it cannot be made.
/// </summary>
public delegate void PoolLoadCallback(Pool pool);
