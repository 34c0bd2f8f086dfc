namespace Ionic.Zlib
{
    /// <summary>
    /// Progress states reported after a deflate step on a block.
    /// </summary>
    internal enum BlockState
    {
        NeedMore,      // block not completed, need more input or more output
        BlockDone,     // block flush performed
        FinishStarted, // finish started, need only more output at next deflate
        FinishDone     // finish done, accept no more input or output
    }

}
