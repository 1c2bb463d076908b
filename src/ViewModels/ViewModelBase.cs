/*
 * Base view model that raises PropertyChanged for bindings. Properties route their setters through
 * SetProperty, which notifies listeners only when the value actually changes. It also provides the
 * shared IsBusy, IsEnabled and Title properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using AnimalTrace.Controls;
using Xamarin.Forms;

namespace AnimalTrace.ViewModels
{
    public class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public ICommand SortedCommand { get; set; }

        private bool isBusy;
        /// <summary>
        /// Starts as true, so bound controls are enabled until a view model turns them off.
        /// </summary>
        private bool isEnabled = true;
        private string title = string.Empty;

        public ViewModelBase()
        {

        }

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Returns false and raises nothing when the new value equals the stored one under the
        /// default comparer; setting IsBusy to true twice raises one notification. When the value
        /// does change, it stores it, runs onChanged, and only then raises PropertyChanged.
        /// CallerMemberName supplies the name of the calling property.
        /// </summary>
        protected bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null, Action onChanged = null)
        {
            if (EqualityComparer<T>.Default.Equals(storage, value))
                return false;

            storage = value;
            onChanged?.Invoke();
            OnPropertyChanged(propertyName);

            return true;
        }

        public bool IsBusy
        {
            get
            {
                return this.isBusy;
            }

            set
            {
                this.SetProperty(ref this.isBusy, value);
            }
        }

        public bool IsEnabled
        {
            get
            {
                return this.isEnabled;
            }

            set
            {
                this.SetProperty(ref this.isEnabled, value);
            }
        }

        public string Title
        {
            get
            {
                return this.title;
            }

            set
            {
                SetProperty(ref title, value);
            }
        }

    }
}
