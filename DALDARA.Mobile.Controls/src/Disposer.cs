/*
 * A component whose only job is to raise Disposing when it is disposed, so owning code can run
 * cleanup by handling that event. When created with a components container it is added to that
 * container, so disposing the container disposes it too.
 */
namespace DALDARA.Mobile.Controls {
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Utility class for disposing of resources.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords")]
    public class Disposer : Component {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public Disposer() {
            // empty constructor
        }

        /// <summary>
        /// Constructor taking a list of components.
        /// </summary>
        /// <param name="components">the list of components</param>
        public Disposer(IContainer components) {
            // Once added, the container's own Dispose disposes this component along with the
            // others.
            components.Add(this);
        }

        /// <summary>
        /// Called when the object is disposing.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA1804:RemoveUnusedLocals", 
            MessageId = "disposing", Justification="This override is needed by the framework.")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes",
            Justification = "This override is needed when using the CF.")]
        [SuppressMessage("Microsoft.Design", "OverrideMethodsOnComExposedTypes",
            MessageId = "System.ComponentModel.Component.Dispose", Justification="This override is needed by the framework.")]
        protected override void Dispose(bool disposing) {
            // Handlers run before the base disposal and receive true for an explicit Dispose. They
            // receive false when the Component finalizer calls Dispose(false).
            if (Disposing != null) {
                Disposing(disposing);
            }
            // The base call comes last, so handlers still see the component before the base class
            // disposes it.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Event to be called when the object is being disposed.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1003:UseGenericEventHandlerInstances",
            Justification = "This override is needed when using the CF.")]
        public event Action<bool> Disposing;
    }
}
