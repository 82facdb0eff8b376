/*
 * Firebird error codes the handler can map, and the situations it reports. FullPool and
 * ConnectionPool are aliases with the same value as PoolFull.
 */
namespace Consumer.Db.Firebird.Exceptions
{
    public enum FbErrorCodes
    {
        Deadlock = 335544336,
        ConnectionLost = 335544741,
        LockConflict = 335544345,
        SqlDaMissing = 335544583,
        NetworkRequest = 335544721
    }

    public enum FbSituations
    {
        None = 0,
        ConnectionProblem = 1,
        PoolFull = 2,

        FullPool = PoolFull,
        ConnectionPool = PoolFull
    }
}
