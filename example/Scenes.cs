/*
 * Fills the scene table that ScenePlayer plays, mapping each scene name to the root script types
 * it starts with. Program calls Register before checking ScenePlayer.Scenes, so the table exists
 * before a name is looked up. The Fit scene gets a fixed list of managers plus every Command
 * subclass found by reflection. Its setup sizes the ChallengeUI and LanguageUI arrays, then fills
 * them or the music sources.
 */
using System;
using System.Linq;
using DraronexFramework.MVC;
using UnityEngine;

/// <summary>
/// The game's scenes as the scene files would hold them: each scene's root scripts, and the few
/// values no script can know (array lengths, the language of each language button, the music clips).
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		// Finds every non-abstract Command subclass in the assembly, sorted by name so the order
		// is stable; each one listens for its class name in Awake, so only those placed here
		// receive their events.
		Type[] commands = typeof(Command).Assembly.GetTypes()
			.Where(t => t.IsSubclassOf(typeof(Command)) && !t.IsAbstract)
			.OrderBy(t => t.Name).ToArray();
		Type[] fit = new[] {
			typeof(GameController), typeof(DataManager), typeof(UI), typeof(UnderBannerUI), typeof(SoundEffector),
			typeof(BGMPlayer), typeof(BlockHolder), typeof(DefaultBlockHolder), typeof(BackGround),
			typeof(SceneParticleGenerator), typeof(SnapFitCamera), typeof(CreatureManager), typeof(CreatureHolder),
			typeof(ADSManager), typeof(IAPManager), typeof(SocialManager), typeof(ShareManager), typeof(DynamicScript),
			typeof(FPSCalculator), typeof(TapReceiver), typeof(CrossPromotionSDKEvents)
		}.Concat(commands).ToArray();

		ScenePlayer.Register("Loader", new[] { typeof(Loader) });
		ScenePlayer.Register("Fit", fit, setup => setup
			.ArrayLength<ChallengeUI>("challengeButtons", 10)
			.ArrayLength<ChallengeUI>("challengeProgress", 10)
			.ArrayLength<LanguageUI>("buttons", 12)
			.Configure<LanguageUI>(languageUI =>
			{
				// Button i gets language (GameLanguage)i, so the 12 buttons map 0 to English
				// through 11 to Arabic.
				for (int i = 0; i < languageUI.buttons.Length; i++)
					languageUI.buttons[i].language = (GameLanguage)i;
			})
			.Configure<BGMPlayer>(bgmPlayer =>
			{
				bgmPlayer.music.clip = AudioClip.Create("Music", 0, 1, 44100, false);
				bgmPlayer.choir.clip = AudioClip.Create("Choir", 0, 1, 44100, false);
			}));
		ScenePlayer.Register("Integration", new[] {
			typeof(Integration), typeof(DataManager), typeof(IAPManager), typeof(ADSManager),
			typeof(SocialManager), typeof(ShareManager), typeof(NotificationManager)
		});
		ScenePlayer.Register("Example", new[] { typeof(Example) });
		ScenePlayer.Register("DateTimeTest", new[] { typeof(DateTimeTest) });
	}
}
