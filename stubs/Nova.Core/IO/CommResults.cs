// Stand-in for the maker's port library (Nova.IO.Port): the transfer result of a package.
namespace Nova.IO.Port
{
    /// <summary>Every success spelling the code uses is 0.</summary>
    public enum CommResults
    {
        Success = 0, SUCCESS = 0, Successful = 0, OK = 0, TRANS_SUCC = 0, CommSuccess = 0, correct = 0, Succeed = 0, Finish = 0, Complete = 0,
        TimeOut = 1
    }
}
