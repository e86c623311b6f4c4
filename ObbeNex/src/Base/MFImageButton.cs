using System.Windows.Input;
using Xamarin.Forms;

namespace ObbeNex.Base
{
    /// <summary>
    /// Bild, das wie ein Button reagiert: ein Tippen führt Command mit CommandParameter aus.
    /// Basis von CShortcutImage (alle Werkzeugleisten-Icons).
    /// </summary>
    public class MFImageButton : Image
    {
        public static readonly BindableProperty CommandParameterProperty =
            BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(MFImageButton), null);

        public ICommand Command { get; set; }

        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }

        public MFImageButton()
        {
            GestureRecognizers.Add(new TapGestureRecognizer() { Command = new Command(OnTapped) });
        }

        private void OnTapped()
        {
            if (Command == null || !Command.CanExecute(CommandParameter))
                return;
            _ = CCommon.ShowPress(this);
            Command.Execute(CommandParameter);
        }

        /// <summary>
        /// Markiert den Button als ausgewählt (z.B. eingeschaltete Option) über die
        /// Hintergrundfarbe.
        /// </summary>
        public void ShowSelected(bool bSelected)
        {
            // Selected icons sit on a darker blue than the normal toolbar blue.
            BackgroundColor = bSelected ? Color.FromRgb(0, 40, 80) : MFColors.m_MFBlau;
        }
    }
}
