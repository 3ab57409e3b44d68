/*
 * Creates one shared Resources instance the first time Resources is read, then returns that
 * instance on every later read.
 */
namespace IXVEVO.CUE.Gallery.Backup
{
	public class ResourcesFactory
	{
		static Resources _Resources = null;

		private ResourcesFactory()
		{
		}

		public static Resources Resources
		{
			get
			{	
				if (_Resources == null)
				{
					_Resources = new Resources();
				}

				return _Resources;
			}
		}
	}
}
