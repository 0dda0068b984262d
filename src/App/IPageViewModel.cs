/*
 * Declares a contract whose implementers each expose a read-only string Name.
 */
namespace 경쟁사분석기.ViewModels
{
    public interface IPageViewModel
    {
        string Name { get; }
    }
}
