/*
 * Deflate block progress states, numbered in declaration order from NeedMore as 0 to FinishDone as
 * 3.
 */
namespace Ionic.Zlib {
    enum BlockState {
        NeedMore = 0, // The block is not completely compressed
        BlockDone, // The block is completely compressed

        FinishStarted, // Finish started, need only more output at next deflate
        FinishDone // Finish done, accept no more output or input
    };
}
