using System.Windows.Input;
using Xamarin.Forms;

namespace ObbeNex.Base
{
    /// <summary>
    /// Label, das wie ein Button reagiert: ein Tippen führt Command mit CommandParameter aus.
    /// Command darf nach dem Erzeugen gesetzt oder ersetzt werden; gelesen wird es beim Tippen.
    /// </summary>
    public class LabelButton : Label
    {
        public static readonly BindableProperty CommandParameterProperty =
            BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(LabelButton), null);

        public ICommand Command { get; set; }

        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }

        public LabelButton()
        {
            GestureRecognizers.Add(new TapGestureRecognizer() { Command = new Command(OnTapped) });
        }

        /// <summary>
        /// The press animation is not awaited, so the command runs at once.
        /// </summary>
        private void OnTapped()
        {
            if (Command == null || !Command.CanExecute(CommandParameter))
                return;
            _ = CCommon.ShowPress(this);
            Command.Execute(CommandParameter);
        }
    }
}
