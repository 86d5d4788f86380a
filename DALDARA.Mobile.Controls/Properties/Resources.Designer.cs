// Strongly typed access to Resources.resx (the blade enclosure marks that RackControl draws).
namespace DALDARA.Mobile.Controls.Properties
{
	internal class Resources
	{
		private static System.Resources.ResourceManager resourceMan;
		private static System.Globalization.CultureInfo resourceCulture;

		internal static System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
				{
					resourceMan = new System.Resources.ResourceManager("DALDARA.Mobile.Controls.Properties.Resources", typeof(Resources).Assembly);
				}
				return resourceMan;
			}
		}

		internal static System.Drawing.Bitmap BladeEnclosureSelected
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("BladeEnclosureSelected", resourceCulture); }
		}

		internal static System.Drawing.Bitmap BladeEnclosureNotSelected
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("BladeEnclosureNotSelected", resourceCulture); }
		}

		internal static System.Drawing.Bitmap BladeEnclosureNotSelectedPlannedStage
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("BladeEnclosureNotSelectedPlannedStage", resourceCulture); }
		}
	}
}
