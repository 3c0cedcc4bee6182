/*
 * Declares insert, update and delete modes and reads the current timestamp from the database.
 */
namespace Prisavia.Utilities
{
    public enum ProcessMode
    {
        Insert,
        Update,
        Delete
    }

    public static class GeneralMethod
    {
        /// <summary>The database's now().</summary>
        public static System.DateTime CurrentSysDateTime
        {
            // Each read runs a new query, so the time comes from the database's clock, not this
            // machine's.
            get { return (System.DateTime)Prisavia.Ormapping.Db.Scalar("select localtimestamp"); }
        }
    }
}
