/*
 * Keeps a busy flag for view models and exposes its inverse as IsVisible. Changes go through
 * SetPropertyChanged, inherited from BaseNotify.
 */
using System;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace Thermometer
{
    public class BaseViewModel : BaseNotify
    {
        #region "Variáveis"

        private bool _isBusy;

        #endregion

        #region "Eventos"

        public event EventHandler IsBusyChanged;

        #endregion

        #region "Propriedades"

        public bool IsBusy
        {
            get => _isBusy;
            set
            {
                // IsBusyChanged fires only when SetPropertyChanged reports that the value changed
                // and a handler is attached. IsVisible is passed to SetPropertyChanged on every
                // set, even when IsBusy stays the same.
                if (SetPropertyChanged(ref _isBusy, value) && IsBusyChanged != null)
                {
                    IsBusyChanged(this, new EventArgs());
                }
                SetPropertyChanged(nameof(IsVisible));
            }
        }
        public bool IsVisible
        {
            get => !IsBusy;
            set { }
        }

        #endregion

        #region "Construtores"

        protected BaseViewModel()
        {
        }

        #endregion
    }
}
