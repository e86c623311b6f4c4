/*
 * Builds a start tile that is a framed label, or other framed content, and runs an action when
 * tapped, but only while an optional enabled predicate returns true. The view is created on the
 * first call to GetMainView and cached after that. The image variant replaces the frame with a
 * horizontal stack of an embedded icon and the label.
 */
using System;
using Xamarin.Forms;

namespace ObbeNex.Base
{
public class CStartButton
    {
    public Label m_Label;
    public Frame m_MainFrame;
    public View m_OtherMainContent;

    private string m_Bezeichnung_H;
    /// <summary>
    /// Setting the caption also updates the label once it exists. Before that, the new value is
    /// used when the label is created.
    /// </summary>
    public string m_Bezeichnung
        {
        set 
            {
            m_Bezeichnung_H = value;
            if (m_Label != null)
                m_Label.Text = m_Bezeichnung_H;
            } 
        get { return m_Bezeichnung_H; }
        }

    /// <summary>
    /// This colour is shared by every button and read when views are created, so it must be changed
    /// before they are built.
    /// </summary>
    public static Color FGColor = MFColors.m_MFBlau;


    protected ObbeNex.Pages.T_StartAction m_StartAction;
    protected Func<bool> m_IsCurrentlyEnabled;

    public CStartButton(string _Bezeichnung, ObbeNex.Pages.T_StartAction _StartAction = null, Func<bool> _IsCurrentlyEnabled= null)
        {
        m_Bezeichnung_H = _Bezeichnung;
        m_StartAction = _StartAction;
        m_IsCurrentlyEnabled = _IsCurrentlyEnabled;
        }

    protected virtual int GetFramePadding()
        {
        return ObbeNex.Pages.PageWithStartButtonsHelper.DefaultFramePadding;
        }

    protected virtual int GetFontSize()
        {
        return ObbeNex.Pages.PageWithStartButtonsHelper.DefaultButtonFontSize;
        }

    protected virtual Label CreateLabel()
        {
        var l = CCommon.CreateLabel(m_Bezeichnung_H);

        l.LineBreakMode = LineBreakMode.TailTruncation;
        l.FontSize = GetFontSize();
        l.TextColor = FGColor;
        l.HorizontalOptions = LayoutOptions.CenterAndExpand;
        l.HorizontalTextAlignment = TextAlignment.Center;

        return l;
        }

    public virtual View CreateMainView(View OtherMainContent)
        {
        // The label is always created, even when OtherMainContent replaces it as the frame
        // content.
        m_Label = CreateLabel();

        m_OtherMainContent = OtherMainContent;

        m_MainFrame = new Frame()
            {
            Content = (OtherMainContent != null ? OtherMainContent : m_Label),
            BorderColor = FGColor,
            BackgroundColor = MFColors.m_ColorWindowBackground,
            CornerRadius = 5,
            Padding = GetFramePadding()
            };

        // A shadow is drawn only on Android.
        if (Device.RuntimePlatform == "Android")
            m_MainFrame.HasShadow = true;
        else
            m_MainFrame.HasShadow = false;

        return m_MainFrame;
        }

    View m_MainView;
    /// <summary>
    /// Only the first call builds the view and attaches the tap gesture, so OtherMainContent is
    /// ignored on later calls.
    /// </summary>
    public virtual View GetMainView(View OtherMainContent = null)
        {
        if(m_MainView == null)
            {
            m_MainView = CreateMainView(OtherMainContent);
            m_MainView.AddTapGesture(OnStartAction, m_IsCurrentlyEnabled);
            }

        return m_MainView;
        }


    protected virtual void OnStartAction()
        {
        // A null predicate counts as always enabled, and a null action does nothing.
        if (m_IsCurrentlyEnabled == null || m_IsCurrentlyEnabled())
            m_StartAction?.Invoke();
        }
    }

public class CStartButtonWithImage : CStartButton
    {
    private Image m_Image;
    private string m_ResName;
    System.Reflection.Assembly m_Assembly;

    public CStartButtonWithImage(string Bezeichnung, ObbeNex.Pages.T_StartAction _StartAction, string _ResName, System.Reflection.Assembly _Assembly)
        :base(Bezeichnung, _StartAction)
        {
        m_ResName = _ResName;
        m_Assembly = _Assembly;
        }

    public override View CreateMainView(View OtherMainContent)
        {
        // The base method still creates the frame and sets m_MainFrame, but this override returns
        // the stack instead.
        var view = base.CreateMainView(OtherMainContent);

        m_Label.HorizontalOptions = LayoutOptions.StartAndExpand;
        m_Label.HorizontalTextAlignment = TextAlignment.Start;
        m_Label.VerticalOptions = LayoutOptions.Center;


        m_Image = new Image()
            {
            WidthRequest = CCommon.DefaultIconSize,
            HeightRequest = CCommon.DefaultIconSize,
            Aspect = Aspect.AspectFit,
            Source = ImageSource.FromResource(m_ResName, m_Assembly),
            };

        var MainStack = new StackLayout()
            {
            Orientation = StackOrientation.Horizontal,
            
            Children = 
                {
                m_Image,
                m_Label
                },
            Spacing = 20
            };


        return MainStack;
        }


    }
}
