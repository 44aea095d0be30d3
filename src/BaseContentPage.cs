namespace Thermometer
{
    /// <summary>
    /// Base content page.
    /// </summary>
    public abstract class BaseContentPage<T> : MainBaseContentPage where T : BaseViewModel, new()
    {
        /// <summary>
        /// The view model.
        /// </summary>
        protected T _viewModel;

        /// <summary>
        /// Finalizes an instance of the <see cref="T:Thermometer.BaseContentPage`1"/> class.
        /// </summary>
        ~BaseContentPage() {
            _viewModel = null;
        }

        /// <summary>
        /// Gets the view model.
        /// </summary>
        /// <value>The view model.</value>
        public T ViewModel => _viewModel ?? (_viewModel = new T());

        /// <summary>
        /// Initializes a new instance of the <see cref="T:Thermometer.BaseContentPage`1"/> class.
        /// </summary>
        public BaseContentPage()
        {
            // ViewModel creates the instance on first access, so binding here gives every page its
            // own new view model before subclass constructors run.
            BindingContext = ViewModel;
        }
    }
}
