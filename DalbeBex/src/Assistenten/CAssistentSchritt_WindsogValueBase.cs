/*
 * Abstract base for single-value wizard steps that use the shared wind-suction parameters. It
 * passes null as the base constructor's second argument and keeps the parameter object for
 * subclasses, which get a flat-roof test from it. GetValueItem builds the input helper through the
 * subclass's CreateValueItem on first use and returns that same instance afterwards.
 */
using Xamarin.Forms;
using ObbeNex.Base;
using ObbeNex.Controls;
using ObbeNex.AssistentBase;
using ObbeNex.Stammdaten;
using FenbeVan.Assistenten;


namespace DalbeBex.Assistenten
{
    //--------------------------------------------------------------------------------------
    public abstract class CAssistentSchritt_WindsogValueBase : CAssistentSchritt_DachValueBase
    {
        /// <summary>
        /// Shared wind-suction parameters; subclasses also use it to reach other steps.
        /// </summary>
        protected CAssistentSchritte_WindsogParameterBase m_WindsogParameter;

        public CAssistentSchritt_WindsogValueBase(CAssistentMainPage _Parent, CAssistentSchritte_WindsogParameterBase _WindsogParameter)
            : base(_Parent, null)
        {
            m_WindsogParameter = _WindsogParameter;
       }

        //---------------------------------------------------------------------
        protected bool IstFlachdach()
        {
            // Delegates to the shared parameters, so every subclass uses the same flat-roof rule.
            return m_WindsogParameter.IstFlachdach();
        }

        /// <summary>
        /// Cache filled on the first GetValueItem call.
        /// </summary>
        private CValueEingabeAssistentHelper _Eingabe = null;

        //---------------------------------------------------------------------
        protected override CValueEingabeAssistentHelper GetValueItem()
        {
            if (_Eingabe == null)
            {
                // Runs once per step instance, so the helper and the lambdas it captures persist
                // across visits.
                _Eingabe = CreateValueItem();            
            }

            return _Eingabe;
        }

        /// <summary>
        /// Subclasses define the label, unit, range and value accessors here.
        /// </summary>
        protected abstract CValueEingabeAssistentHelper CreateValueItem();
    }
}
