using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace ES.Behaviours
{
    /// <summary>
    /// Runs Command each time a row of its ListView appears, with the ItemAppearing event
    /// converted by Converter as parameter. It takes the ListView's BindingContext, so Command
    /// can be bound to the page's view model.
    /// </summary>
    public class ListViewRefreshBehaviour : Behavior<ListView>
    {
        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create("Command", typeof(ICommand), typeof(ListViewRefreshBehaviour), null);

        public static readonly BindableProperty ConverterProperty =
            BindableProperty.Create("Converter", typeof(IValueConverter), typeof(ListViewRefreshBehaviour), null);

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public IValueConverter Converter
        {
            get { return (IValueConverter)GetValue(ConverterProperty); }
            set { SetValue(ConverterProperty, value); }
        }

        private ListView listView;

        protected override void OnAttachedTo(ListView bindable)
        {
            base.OnAttachedTo(bindable);
            listView = bindable;
            BindingContext = bindable.BindingContext;
            bindable.BindingContextChanged += OnListViewBindingContextChanged;
            bindable.ItemAppearing += OnItemAppearing;
        }

        protected override void OnDetachingFrom(ListView bindable)
        {
            bindable.BindingContextChanged -= OnListViewBindingContextChanged;
            bindable.ItemAppearing -= OnItemAppearing;
            listView = null;
            BindingContext = null;
            base.OnDetachingFrom(bindable);
        }

        void OnListViewBindingContextChanged(object sender, EventArgs e)
        {
            BindingContext = listView.BindingContext;
        }

        void OnItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            // Until the page's view model is bound there is no command to run.
            if (Command == null)
            {
                return;
            }

            object parameter = Converter.Convert(e, typeof(object), null, null);
            if (Command.CanExecute(parameter))
            {
                Command.Execute(parameter);
            }
        }
    }
}
