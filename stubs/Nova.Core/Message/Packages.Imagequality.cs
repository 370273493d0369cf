// Stand-in for the maker's packet library (Nova.Message.Common): what the image-quality engine
// (ImagequalityEngine) reads from a completion event besides the package.
namespace Nova.Message.Common
{
    public partial class CompletePackageRequestEventArgs
    {
        /// <summary>Who completed the package: the server proxy it was sent through.</summary>
        public object CompleteSender { get; set; }
    }
}
