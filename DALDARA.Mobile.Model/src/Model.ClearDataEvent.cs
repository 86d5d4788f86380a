/*
 * Dispatchable action whose DoAccomplish clears the model's data through ModelFacade.
 */
namespace DALDARA.Mobile.Model {
    public class ClearDataEvent : DALDARA.Mobile.Foundation.IDispatchable {
        public void DoAccomplish() {
            ModelFacade.ClearData();
        }
    }
}
