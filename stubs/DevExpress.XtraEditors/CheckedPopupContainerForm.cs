// Stand-in for the DevExpress checked combo box's popup form (XtraEditors, not served by NuGet): the OK button under
// the list; the button the popup closed with.
namespace DevExpress.XtraEditors.Popup
{
    public class CheckedPopupContainerForm
    {
        public SimpleButton OkButton { get; } = new SimpleButton { Text = "OK" };
    }

    public enum BlobSimpleButtonType
    {
        None,
        Ok,
        Cancel
    }
}
