using System;
using System.Collections.Generic;

using DALDARA.Mobile.Foundation;

namespace DALDARA.Mobile.Model {
	/// <summary>
	/// Occurs when a Rack is updated and needs to be notified.
	/// </summary>
	public class RackUpdatedEvent : IDispatchable {
		private FloorEquipment m_rack;

		public RackUpdatedEvent(FloorEquipment rack) {
			if (rack == null)
				throw new ArgumentNullException("rack");

			m_rack = rack;
		}

		#region IDispatchable Members

		public void DoAccomplish() {
			IList<FloorEquipment> racks = IdentifiableRegistryCache.Find<FloorEquipment>(m_rack);

			foreach (FloorEquipment rack in racks) {
				rack.Updated(m_rack);
			}
		}

		#endregion
	}
}
