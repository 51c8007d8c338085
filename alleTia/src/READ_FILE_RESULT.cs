/*
 * Names file-read outcomes as integers: NA is zero, the others negative.
 */
using System.Windows.Forms;

namespace alleTia
{
    public enum READ_FILE_RESULT
    {
        NA = 0,
        Ignore = -1,
        Abort = -2,
        CancelThread = -3
    }
}
