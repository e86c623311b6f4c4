/*
 * Callbacks a photo documentation list raises when one item's image, sound or text is tapped, plus
 * an optional per-item options action and access to the hosting progress page.
 */
using ObbeNex.Base;
using ObbeNex.Pages;
using Xamarin.Forms;

namespace ObbeNex.AlmeNo
{
    public interface IFotoDokuClicked
    {
        void OnImageClicked(XmlElement_ReSyncVonPC_FotoDoku_SingleItem Item);
        void OnSoundClicked(XmlElement_ReSyncVonPC_FotoDoku_SingleItem Item);
        void OnTextClicked(XmlElement_ReSyncVonPC_FotoDoku_SingleItem Item);

        bool HasOptions();
        void OnItemOption(XmlElement_ReSyncVonPC_FotoDoku_SingleItem xmlElement_ReSyncVonPC_FotoDoku_SingleItem);

        PageBaseWithProgress GetMainParent();
    }
}
