// Stand-in for the Ogury (Presage) ad SDK's handler interface, an ad service that is not rebuilt.
namespace WPresage
{
    public interface IADHandler
    {
        void OnAdNotFound();
        void OnAdFound();
        void OnAdClosed();
    }
}
