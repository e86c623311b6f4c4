/*
 * Edits a photo documentation whose items carry text, an image and/or a sound recording stored as
 * Base64. The items live in the list inside m_FotoDoku. The view binds a list view to that list
 * and, when editing is allowed, adds a bottom toolbar for text, camera photos, gallery photos and
 * recordings. New items go in at the front, and each change ends in OnChanged, which marks the
 * owner modified and rebinds the list. Editor pages opened for an item write back into it and then
 * call OnChanged or AddText.
 */
using ObbeNex.Base;
using ObbeNex.Controls;
using ObbeNex.DocView;
using ObbeNex.Foto;
using ObbeNex.GalleryAccess;
using ObbeNex.AlmeNo;
using ObbeNex.Pages;
using ObbeNex.SoundRecording;
using FenbeVan.BasePolygon;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace FenbeVan.FotoDoku
{
    public abstract class CDDFotoFokuView:IFotoDokuClicked,ISelectFromFotoGallery, ISoundAction, ISerienaufnahme
    {
        public XmlElement_TextObject_FotoDoku m_FotoDoku = new XmlElement_TextObject_FotoDoku();

        protected CFotoDokuListView m_ListView;
        private StackLayout m_MainView = null;
        private PageBaseWithProgress m_Parent;

        private CToolbarUnten m_ToolbarUnten;
        private CShortcutImage m_BtnText;
        private CShortcutImage m_BtnKamera;
        private CShortcutImage m_BtnGalerie;
        private CShortcutImage m_BtnSound;

        public CDDFotoFokuView(PageBaseWithProgress _Parent)
        {
            m_Parent = _Parent;
            // Registers with the page so that pending image loads are cancelled when the page
            // closes.
            m_Parent.CanClosePageHandler.Add(this.CanClosePageHandler);
        }

        /// <summary>
        /// Cancels image loading off the UI thread and always returns true, so it never blocks the
        /// page from closing.
        /// </summary>
        async Task<bool> CanClosePageHandler()
        {
            await Task.Run(new Action(() =>
            {
                CActiveImageWithZoomTasks.CancelImageLoading();
            }));
            return true;
        }
        public abstract void SetModified();

        /// <summary>
        /// A subclass returns false for read-only use; the view then has no toolbar and only shows
        /// the list.
        /// </summary>
        protected virtual bool KannEditieren()
        {
            return true;
        }
        /// <summary>
        /// Runs once, lazily, from GetMainView. m_ListView stays null until then, so OnChanged
        /// needs this view to have been created first.
        /// </summary>
        protected virtual void CreateMainView()
        {
            m_ListView = new CFotoDokuListView();
            m_ListView.HorizontalOptions = LayoutOptions.FillAndExpand;
            m_ListView.VerticalOptions = LayoutOptions.FillAndExpand;
            m_ListView.ItemsSource = m_FotoDoku.m_XmlSingleItemArray.GetList();
            m_ListView.ItemTemplate = DataTemplate_AlmeNoItem.Create(this);
            m_MainView = new StackLayout()
            {
                BackgroundColor=MFColors.m_ColorWindowBackground,
                HorizontalOptions=LayoutOptions.FillAndExpand,VerticalOptions=LayoutOptions.FillAndExpand,
                Children=
                {
                    m_ListView,
                }
            };

            if (KannEditieren())
            {
                m_ToolbarUnten = new CToolbarUnten();
                m_ToolbarUnten.AddShortcutImageButton(ref m_BtnText, "Text.png", OnAction_TakeText);
                m_ToolbarUnten.AddShortcutImageButton(ref m_BtnKamera, "foto_white.png", OnAction_TakeFoto);
                m_ToolbarUnten.AddShortcutImageButton(ref m_BtnGalerie, "gallerie.png", OnAction_MFGallerie);
                m_ToolbarUnten.AddShortcutImageButton(ref m_BtnSound, "microphone_white.png", OnSoundAction);
                m_MainView.Children.Add(m_ToolbarUnten.GetMainView());
            }
        }
        public View GetMainView()
        {
            if (m_MainView == null)
            {
                CreateMainView();
            }
            return m_MainView;
        }

        /// <summary>
        /// An empty item list is rejected with a message. Any item counts as data, whatever its
        /// content.
        /// </summary>
        public bool HasData(out string Fehlermeldung)
        {
            if (m_FotoDoku.m_XmlSingleItemArray.GetList().Count == 0)
            {
                Fehlermeldung = "Leere Fotodokumentationen nicht zulässig.";
                return false;
            }
            Fehlermeldung = "";
            return true;

        }

        /// <summary>
        /// Copies the text object's photo documentation into this view; SetDataTo copies in the
        /// other direction.
        /// </summary>
        public void InitDataFrom(CTextObject TextObject)
        {
            this.m_FotoDoku.CopyFromViaXml( TextObject.m_FotoDoku);
        }
        public void SetDataTo(CTextObject TextObject)
        {
            TextObject.m_FotoDoku.CopyFromViaXml(this.m_FotoDoku);
        }

        /// <summary>
        /// Opens the image editor for the item; that page writes its results back and calls
        /// OnChanged.
        /// </summary>
        public virtual void OnImageClicked(XmlElement_ReSyncVonPC_FotoDoku_SingleItem Item)
        {
            m_Parent.StartNewPage(new PageDDFotoDokuGrafik(this, Item), true);
        }

        public virtual void OnSoundClicked(XmlElement_ReSyncVonPC_FotoDoku_SingleItem Item)
        {
            Item.OnSoundClicked(m_Parent);

        }

        public virtual void OnTextClicked(XmlElement_ReSyncVonPC_FotoDoku_SingleItem Item)
        {
            m_Parent.StartNewPage(new PageDDFotoDokuTextEditor(this, Item), true);
        }

        /// <summary>
        /// The new-text page calls AddText when the user confirms.
        /// </summary>
        private void OnAction_TakeText()
        {
            m_Parent.StartNewPage(new PageDDFotoDokuTextEditor_NewText(this), true);
        }


        public void AddFromFotoGallery(CRelPath RelPath)
        {
            AddImageFromFile(RelPath);
        }

        private void OnAction_MFGallerie()
        {
            CFotoHelper.OnSelectFromMFFotoGallery(m_Parent, this, true);

        }

        public void AddText(string Text)
        {
            XmlElement_ReSyncVonPC_FotoDoku_SingleItem SingleItem = new XmlElement_ReSyncVonPC_FotoDoku_SingleItem();
            SingleItem.m_XmlSingleText.Value = Text;
            AddSingleItem(SingleItem);
        }

        /// <summary>
        /// Clears ItemsSource before handing over the full list, so the list view is rebound from
        /// scratch. When SelItem is given, the list scrolls to it without animation so that it sits
        /// at the top.
        /// </summary>
        internal void OnChanged(XmlElement_ReSyncVonPC_FotoDoku_SingleItem SelItem = null)
        {
            this.SetModified();
            this.m_ListView.ItemsSource = null;
            m_ListView.SetGesamtArray(m_FotoDoku.m_XmlSingleItemArray.GetList());
            if (SelItem != null)
            { 
                m_ListView.ScrollTo(SelItem, ScrollToPosition.Start, false);
            }
        }

        /// <summary>
        /// Items are inserted at index 0 in their given order, so adding A,B to X,Y gives A,B,X,Y.
        /// The refresh runs only once, 250 ms later, because the timer callback returns false.
        /// </summary>
        public void AddSingleItemArray(List<XmlElement_ReSyncVonPC_FotoDoku_SingleItem> SingleItemArray)
        {

            this.m_FotoDoku.m_XmlSingleItemArray.GetList().InsertRange(0, SingleItemArray);
            Device.StartTimer(TimeSpan.FromMilliseconds(250), () =>  // Sonst kommt beim ListView scrollen nur der alte Zustand
            {
                OnChanged();
                return false;
            });
        }

        public void AddSingleItem(XmlElement_ReSyncVonPC_FotoDoku_SingleItem SingleItem)
        {
            List<XmlElement_ReSyncVonPC_FotoDoku_SingleItem> SingleItemArray = new List<XmlElement_ReSyncVonPC_FotoDoku_SingleItem>();
            SingleItemArray.Add(SingleItem);
            AddSingleItemArray(SingleItemArray);
        }
        /// <summary>
        /// This is async void, so callers cannot await it. The Base64 conversion runs on a worker
        /// thread, which is why the failure alert is sent back to the main thread.
        /// </summary>
        public async void AddSoundFromFile(CRelPath RelPath)
        {
            if (RelPath == null)
            {
                return;
            }
            XmlElement_ReSyncVonPC_FotoDoku_SingleItem SingleItem = new XmlElement_ReSyncVonPC_FotoDoku_SingleItem();
            await Task.Run(new Action(() =>
            {
                string strBase64, strTyp;
                if (!CFileHelper.GetFileContentAsBase64(RelPath.GetFullname(), out strBase64, out strTyp))
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        this.m_Parent.DisplayAlert("Achtung", "Es konnten nicht alle Tonaufnahmen nach Base64 konvertiert werden.", "Ok");
                    });
                    return;
                }
                SingleItem.m_XmlSoundRecordFileBase64.Value = strBase64;
                SingleItem.m_XmlSoundRecordFileBase64Type.Value = strTyp;
            }));
            AddSingleItem(SingleItem);
        }
        void AddImageFromFile(CRelPath RelPath)
        {
            if (RelPath == null)
            {
                return;
            }
            List<CRelPath> RelPathArray = new List<CRelPath>();
            RelPathArray.Add(RelPath);
            AddImagesFromFiles(RelPathArray);
        }
        /// <summary>
        /// Converts each file on a worker thread; files that fail are counted and skipped. Each
        /// success is inserted at index 0, so paths A,B,C give C,B,A. With 3 paths and 1 failure, 2
        /// items come back and the "not all" alert shows. If every file fails, the list is empty
        /// and the "none" alert shows. An empty path list returns an empty list and shows no alert.
        /// </summary>
        public async static Task<List<XmlElement_ReSyncVonPC_FotoDoku_SingleItem>> CreateSingleItemArrayVonFotos(PageBaseWithProgress Parent, List<CRelPath> RelPathArray)
        {
            List<XmlElement_ReSyncVonPC_FotoDoku_SingleItem> SingleItemArray = new List<XmlElement_ReSyncVonPC_FotoDoku_SingleItem>();
            int CountNotSync = 0;
            await Task.Run(new Action(() =>
            {
                foreach (CRelPath RelPath in RelPathArray)
                {
                    XmlElement_ReSyncVonPC_FotoDoku_SingleItem SingleItem = new XmlElement_ReSyncVonPC_FotoDoku_SingleItem();
                    string strBase64,strTyp;
                    if (!CFileHelper.GetFileContentAsBase64(RelPath.GetFullname(), out strBase64, out strTyp))
                    {
                        CountNotSync++;
                        continue;
                    }
                    SingleItem.m_XmlFotoDirektBase64.Value = strBase64;
                    SingleItem.m_XmlFotoDirektBase64Type.Value = strTyp;
                    SingleItemArray.Insert(0,SingleItem);
                }
            }));
            if (CountNotSync > 0)
            {
                string strGesamt = SingleItemArray.Count > 0 ? "Es konnten nicht alle Bilder nach Base64 konvertiert werden." : "Es konnte kein Bild nach Base64 konvertiert werden.";
                await Parent.DisplayAlert("Achtung", strGesamt, "Ok");
            }
            return SingleItemArray;
        }

        public async Task AddImagesFromFiles(List<CRelPath> RelPathArray)
        {

            List<XmlElement_ReSyncVonPC_FotoDoku_SingleItem> SingleItemArray = await CreateSingleItemArrayVonFotos(m_Parent, RelPathArray);
            // When nothing was converted, the insert and the refresh are skipped, so the document
            // is not marked modified.
            if (SingleItemArray.Count > 0)
            {
                this.AddSingleItemArray(SingleItemArray);
            }
        }

        void OnSoundAction()
        {
            CSoundRecording.OnSoundAction(this);
        }

        public void OnAction_TakeFoto()
        {
            CFotoHelper.OnSerienaufnahme(this);
        }

        public PageBaseWithProgress GetMainParent()
        {
            return m_Parent;
        }

        public virtual bool HasOptions()
        {
            return true;
        }

        /// <summary>
        /// The menu depends on the item's content. Text or an image offers a text edit, labelled as
        /// a caption when there is an image. An image adds image editing, and an image or sound
        /// adds Information. Delete is always offered, so a sound-only item gets Information and
        /// Löschen. If no action is selected, nothing runs.
        /// </summary>
        public async void OnItemOption(XmlElement_ReSyncVonPC_FotoDoku_SingleItem Item)
        {
            List<CAction> ActionArray = new List<CAction>();

            bool bHabeText = !String.IsNullOrEmpty(Item.m_TextZeile);
            bool bHabeBild = !String.IsNullOrEmpty(Item.m_XmlFotoDirektBase64.Value);
            bool bHabeTon = !String.IsNullOrEmpty(Item.m_XmlSoundRecordFileBase64.Value);
            
            if (bHabeText || bHabeBild)
            {
                ActionArray.Add(new CAction(new Xamarin.Forms.Command(() =>
                    {
                        OnTextClicked(Item);
                    }), (bHabeBild ? "Bildunterschrift" : "Bearbeite Text")));
            }
            if (bHabeBild)
            {
                ActionArray.Add(new CAction(new Xamarin.Forms.Command(() =>
                {
                    OnImageClicked(Item);
                }), "Bearbeite Bild"));
            }
            if (bHabeBild || bHabeTon)
            {
                ActionArray.Add(new CAction(new Xamarin.Forms.Command(() =>
                {
                   OnInformation(Item);
                }), "Information"));
            }
            ActionArray.Add(new CAction(new Xamarin.Forms.Command(() =>
            {
                OnRemove(Item);
            }), "Löschen"));

            CAction Action = await CAction.SelectAction(ActionArray, this.m_Parent, "Option");
            if (Action != null)
            {
                Action.DoAction(null);
            }
        }

       public delegate void T_RemoveFct<TItem>(TItem Item);

        /// <summary>
        /// Calls Fct only after the user answers yes. Because it is async void, the caller carries
        /// on before the answer arrives.
        /// </summary>
        public static async void DoLoeschenMitAbfrage<TItem>(PageBaseWithProgress Parent, TItem Item, T_RemoveFct<TItem> Fct)
        {
            if (!await Parent.DisplayAlert("Achtung", "Wirklich den Eintrag löschen?", "Ja", "Nein"))
            {
                return;
            }
            Fct(Item);
        }

        /// <summary>
        /// Always shows the item's size. Image dimensions are added only for a non-empty image, and
        /// "unbekannt" appears when they cannot be read.
        /// </summary>
        async Task OnInformation(XmlElement_ReSyncVonPC_FotoDoku_SingleItem Item)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("Speicher: " + CFileHelper.GetFileSizeText(Item.CalcSizeDokuItem()));
            if (Item.m_ImageBase64.Length > 0)
            {
                var mySKSize = await ImageHelper.GetPictSizeFromBase64Async(Item.m_ImageBase64);
                string str= mySKSize != null ? String.Format("{0} x {1}", mySKSize.Value.Width, mySKSize.Value.Height ) : "unbekannt";
                sb.AppendFormat("\nBild: {0}", str);
            }
            await m_Parent.DisplayAlert("Information", sb.ToString(), "Ok");

        }

        public void OnRemove(XmlElement_ReSyncVonPC_FotoDoku_SingleItem Item)
        {
            CDDFotoFokuView.DoLoeschenMitAbfrage<XmlElement_ReSyncVonPC_FotoDoku_SingleItem>(m_Parent, Item, this.OnRemoveNow);
        }

        /// <summary>
        /// The index is looked up at removal time, so it is still correct after items were inserted
        /// in front. If the item is not found, only an alert is shown and nothing changes.
        /// </summary>
        public async void OnRemoveNow(XmlElement_ReSyncVonPC_FotoDoku_SingleItem Item)
        {
            int iInd = m_FotoDoku.FindIndex(Item);
            if (iInd < 0)
            {
                await m_Parent.DisplayAlert("Achtung", "Interner Fehler: Eintrag nicht gefunden", "OK");
                return;
            }
            this.m_FotoDoku.m_XmlSingleItemArray.GetList().RemoveAt(iInd);
            OnChanged();
        }
    }
}
