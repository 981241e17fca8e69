namespace renmeTec {
    /// <summary>
    /// Pool that PoolObject refers to; nothing in the game uses its members.
    /// </summary>
    internal class ObjectPool {
    }
}
