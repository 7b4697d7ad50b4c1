namespace ImportFiles.Rul
{
    /// <summary>
    /// Levels of the batch hierarchy
    /// </summary>
    internal struct Level
    {
        /// <summary>
        /// Levels run from 0 at the batch down to 3 at the field, each one step deeper.
        /// </summary>
        internal const int Batch = 0;
        internal const int Document = 1;
        internal const int Page = 2;
        internal const int Field = 3;
    }
}
