/*
 * Fills the attached UI Text with the localized string keyed by the alias name, redone each time
 * the component is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class LanguageText : MonoBehaviour
{
	/// <summary>
	/// The names are used as keys in the strings table, so renaming one changes which row it reads.
	/// </summary>
	public enum AliasNames
	{
		play_btn,
		disable_ads_btn,
		more_games_btn,
		rate_btn,
		game_label,
		exit_label,
		best_score,
		score,
		achievements,
		loc_complete,
		loc_achievements,
		loc_more_games,
		loc_supermarket,
		loc_aircontroller,
		loc_online_games,
		loc_luntik,
		loc_ivan,
		loc_soccer
	}

	public AliasNames alias;

	void OnEnable ()
	{
		GetComponent<Text> ().text = LocalizationManager.GetString(alias.ToString());
	}
}
