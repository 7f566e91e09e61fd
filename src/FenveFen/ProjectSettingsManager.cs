/*
 * Holds the one shared settings instance, built with its field defaults.
 */
namespace FenveFen
{
	public static class ProjectSettingsManager
	{
		public static readonly ProjectSettingsContainer settings = new ProjectSettingsContainer ();
	}
}
