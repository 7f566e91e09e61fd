using System.Collections.Generic;

namespace FenveFen
{
	/// <summary>
	/// Something on screen that leads out of the game (a store page, a web site).
	/// </summary>
	public interface IExternalLink
	{
		/// <summary>
		/// A static link is a scene of its own and is never hidden.
		/// </summary>
		bool IsStatic { get; }
	}

	/// <summary>
	/// What registers its link with ExternalLinksManager while it is on screen.
	/// </summary>
	public interface IExternalLinkBuilder
	{
	}

	public interface IExternalLinkView : IExternalLink
	{
		void Show (bool show);
	}

	/// <summary>
	/// Registry of the external-link views on screen. They are hidden while an interstitial covers
	/// the screen, so a child cannot leave the game through a link behind the ad.
	/// </summary>
	public class ExternalLinksManager
	{
		public static readonly ExternalLinksManager Instance = new ExternalLinksManager ();

		List<IExternalLinkView> links = new List<IExternalLinkView> ();

		ExternalLinksManager ()
		{
			ManagerGoogle.OnInterstitialShown += delegate { ShowLinks (false); };
			ManagerGoogle.OnInterstitialClosed += delegate { ShowLinks (true); };
		}

		public void AddLink (IExternalLinkView link)
		{
			if (!links.Contains (link)) {
				links.Add (link);
			}
		}

		public void DeleteLink (IExternalLinkView link)
		{
			links.Remove (link);
		}

		void ShowLinks (bool show)
		{
			foreach (IExternalLinkView link in links) {
				if (!link.IsStatic) {
					link.Show (show);
				}
			}
		}
	}
}
