/*
 * A behavior base that keeps its own BindingContext in step with the element it is attached to, so
 * bindings declared on the behavior resolve against that element's context. Attaching stores the
 * element, copies any existing context, and subscribes to context changes; detaching unsubscribes.
 */
using System;
using Xamarin.Forms;

namespace AnimalTrace.Behaviors.Base
{
    public class BindableBehavior<T> : Behavior<T> where T : BindableObject
    {
        public T AssociatedObject { get; private set; }

        protected override void OnAttachedTo(T visualElement)
        {
            base.OnAttachedTo(visualElement);
            this.AssociatedObject = visualElement;

            if (visualElement.BindingContext != null)
                this.BindingContext = visualElement.BindingContext;

            visualElement.BindingContextChanged += OnBindingContextChanged;
        }

        /// <summary>
        /// Adapts the element's BindingContextChanged event to the protected override below.
        /// </summary>
        void OnBindingContextChanged(object sender, EventArgs e)
        {
            OnBindingContextChanged();
        }

        protected override void OnDetachingFrom(T view)
        {
            view.BindingContextChanged -= OnBindingContextChanged;
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // Reads AssociatedObject, so it relies on OnAttachedTo having run first.
            BindingContext = AssociatedObject.BindingContext;
        }
    }
}
