/*
 * Defines the onboarding analytics events as classes nested three levels deep: the outer category,
 * two action groups, and one label class per event, each passing its own type as the generic
 * argument of its base. Callers invoke a label's static LogEvent, which sends the inherited
 * CategoryName, ActionName and LabelName to Analytics.LogEvent. Under Milestones that call is
 * wrapped in a lambda handed to TryReportOneTimeEvent, so that method decides whether the event
 * goes out. Under BeforeTutorialCompleted it is sent on every call. The classes keep no state of
 * their own.
 */
using System.Collections.Generic;

namespace SelbeDor
{
	/// <summary>
	/// Has no members of its own besides the two nested action groups, which give the category,
	/// action and label nesting its middle level.
	/// </summary>
	public class Onboarding : CA.AnalyticsCategory<Onboarding>
	{
		/// <summary>
		/// Each label in this group defers its send to TryReportOneTimeEvent rather than calling
		/// Analytics directly. A new label added here should copy that wrapped form. A label that
		/// must be sent on every occurrence belongs in a group built like BeforeTutorialCompleted.
		/// </summary>
		public class Milestones : AnalyticsAction<Milestones>
		{


			public class AppStarted : AnalyticsLabel<AppStarted>
			{
				/// <summary>
				/// Takes no arguments because every name it sends is an inherited static of the
				/// base types, so this body is identical in each parameterless label below.
				/// </summary>
				public static void LogEvent()
				{
					// The lambda is not run here; it is passed as a delegate, so
					// TryReportOneTimeEvent chooses whether and when to invoke it.
					TryReportOneTimeEvent(() => 
						Analytics.LogEvent(CategoryName, ActionName, LabelName));
				}
			}

			public class GameStarted : AnalyticsLabel<GameStarted>
			{
				public static void LogEvent()
				{
					TryReportOneTimeEvent(() => 
						Analytics.LogEvent(CategoryName, ActionName, LabelName));
				}
			}

			public class TutorialCompleted : AnalyticsLabel<TutorialCompleted>
			{
				public static void LogEvent()
				{
					TryReportOneTimeEvent(() => 
						Analytics.LogEvent(CategoryName, ActionName, LabelName));
				}
			}

			/// <summary>
			/// The three BallonBlow...AfterTutorial labels are separate types with matching bodies.
			/// Because statics of a generic class exist per closed type, each one gets its own copy
			/// of the AnalyticsLabel&lt;T&gt; statics.
			/// </summary>
			public class BallonBlowFailAfterTutorial: AnalyticsLabel<BallonBlowFailAfterTutorial>
			{
				public static void LogEvent()
				{
					TryReportOneTimeEvent(() => 
						Analytics.LogEvent(CategoryName, ActionName, LabelName));
				}
			}

			public class BallonBlowSuccessAfterTutorial : AnalyticsLabel<BallonBlowSuccessAfterTutorial>
			{
				public static void LogEvent()
				{
					TryReportOneTimeEvent(() => 
						Analytics.LogEvent(CategoryName, ActionName, LabelName));
				}
			}

			public class BallonBlowPerfectAfterTutorial : AnalyticsLabel<BallonBlowPerfectAfterTutorial>
			{
				public static void LogEvent()
				{
					TryReportOneTimeEvent(() => 
						Analytics.LogEvent(CategoryName, ActionName, LabelName));
				}
			}

			public class ResultScreenDisplayed : AnalyticsLabel<ResultScreenDisplayed>
			{
				/// <summary>
				/// This is the only label in the file that takes a value; score travels as an extra
				/// parameter beside the three names.
				/// </summary>
				public static void LogEvent(int score)
				{
					// Built before the lambda, so the closure captures the finished dictionary. It
					// is allocated on every call, even when the delegate is never run. For
					// example, LogEvent(120) builds one entry, "score", mapped to a boxed 120.
					var parameters = new Dictionary<string, object>
					{
						{ "score", score },
					};
					// Uses the overload that also takes the parameter dictionary; the other labels
					// call the three-name form.
					TryReportOneTimeEvent(() => 
						Analytics.LogEvent(CategoryName, ActionName, LabelName, parameters));
				}
			}

			public class ResultScreenNextClicked : AnalyticsLabel<ResultScreenNextClicked>
			{
				public static void LogEvent()
				{
					TryReportOneTimeEvent(() => 
						Analytics.LogEvent(CategoryName, ActionName, LabelName));
				}
			}

			public class QuestCompleted : AnalyticsLabel<QuestCompleted>
			{
				public static void LogEvent()
				{
					TryReportOneTimeEvent(() => 
						Analytics.LogEvent(CategoryName, ActionName, LabelName));
				}
			}

			public class GumShopOpened : AnalyticsLabel<GumShopOpened>
			{
				public static void LogEvent()
				{
					TryReportOneTimeEvent(() => 
						Analytics.LogEvent(CategoryName, ActionName, LabelName));
				}
			}

			public class CharacterShopOpened : AnalyticsLabel<CharacterShopOpened>
			{
				public static void LogEvent()
				{
					TryReportOneTimeEvent(() => 
						Analytics.LogEvent(CategoryName, ActionName, LabelName));
				}
			}

			public class WorldShopOpened : AnalyticsLabel<WorldShopOpened>
			{
				public static void LogEvent()
				{
					TryReportOneTimeEvent(() => 
						Analytics.LogEvent(CategoryName, ActionName, LabelName));
				}
			}

			public class GumBought : AnalyticsLabel<GumBought>
			{
				public static void LogEvent()
				{
					TryReportOneTimeEvent(() => 
						Analytics.LogEvent(CategoryName, ActionName, LabelName));
				}
			}

			public class CharacterBought : AnalyticsLabel<CharacterBought>
			{
				public static void LogEvent()
				{
					TryReportOneTimeEvent(() => 
						Analytics.LogEvent(CategoryName, ActionName, LabelName));
				}
			}

			public class WorldUnlocked : AnalyticsLabel<WorldUnlocked>
			{
				public static void LogEvent()
				{
					TryReportOneTimeEvent(() => 
						Analytics.LogEvent(CategoryName, ActionName, LabelName));
				}
			}

			public class WorldChanged : AnalyticsLabel<WorldChanged>
			{
				public static void LogEvent()
				{
					TryReportOneTimeEvent(() => 
						Analytics.LogEvent(CategoryName, ActionName, LabelName));
				}
			}

			public class LeaderboardsOpened : AnalyticsLabel<LeaderboardsOpened>
			{
				public static void LogEvent()
				{
					TryReportOneTimeEvent(() => 
						Analytics.LogEvent(CategoryName, ActionName, LabelName));
				}
			}

			public class AchievementsOpened : AnalyticsLabel<AchievementsOpened>
			{
				public static void LogEvent()
				{
					TryReportOneTimeEvent(() => 
						Analytics.LogEvent(CategoryName, ActionName, LabelName));
				}
			}

			public class PremiumShopOpened : AnalyticsLabel<PremiumShopOpened>
			{
				public static void LogEvent()
				{
					TryReportOneTimeEvent(() => 
						Analytics.LogEvent(CategoryName, ActionName, LabelName));
				}
			}

			public class SettingsOpened : AnalyticsLabel<SettingsOpened>
			{
				public static void LogEvent()
				{
					TryReportOneTimeEvent(() => 
						Analytics.LogEvent(CategoryName, ActionName, LabelName));
				}
			}

			public class RandomCharacterEnabled : AnalyticsLabel<RandomCharacterEnabled>
			{
				public static void LogEvent()
				{
					TryReportOneTimeEvent(() => 
						Analytics.LogEvent(CategoryName, ActionName, LabelName));
				}
			}

			public class RandomWorldEnabled : AnalyticsLabel<RandomWorldEnabled>
			{
				public static void LogEvent()
				{
					TryReportOneTimeEvent(() => 
						Analytics.LogEvent(CategoryName, ActionName, LabelName));
				}
			}

			public class GumStatsOpened : AnalyticsLabel<GumStatsOpened>
			{
				public static void LogEvent()
				{
					TryReportOneTimeEvent(() => 
						Analytics.LogEvent(CategoryName, ActionName, LabelName));
				}
			}

			public class ContinueUsed : AnalyticsLabel<ContinueUsed>
			{
				public static void LogEvent()
				{
					TryReportOneTimeEvent(() => 
						Analytics.LogEvent(CategoryName, ActionName, LabelName));
				}
			}

			public class QuestCooldownSkipped : AnalyticsLabel<QuestCooldownSkipped>
			{
				public static void LogEvent()
				{
					TryReportOneTimeEvent(() => 
						Analytics.LogEvent(CategoryName, ActionName, LabelName));
				}
			}

			public class QuestContentPickerUsed : AnalyticsLabel<QuestContentPickerUsed>
			{
				public static void LogEvent()
				{
					TryReportOneTimeEvent(() => 
						Analytics.LogEvent(CategoryName, ActionName, LabelName));
				}
			}

			public class MicrophoneModeEnabled : AnalyticsLabel<MicrophoneModeEnabled>
			{
				public static void LogEvent()
				{
					TryReportOneTimeEvent(() => 
						Analytics.LogEvent(CategoryName, ActionName, LabelName));
				}
			}
		}

		/// <summary>
		/// Labels in this group call Analytics.LogEvent directly with no one-time wrapper, so each
		/// call to LogEvent sends one event and repeated calls are each recorded.
		/// </summary>
		public class BeforeTutorialCompleted : AnalyticsAction<BeforeTutorialCompleted>
		{
			public class BallonBlowSuccess : AnalyticsLabel<BallonBlowSuccess>
			{
				public static void LogEvent()
				{
					// Runs synchronously at the call site with no delegate in between, so any
					// exception thrown by Analytics.LogEvent reaches the caller.
					Analytics.LogEvent(CategoryName, ActionName, LabelName);
				}
			}

			public class BallonBlowTooSmall : AnalyticsLabel<BallonBlowTooSmall>
			{
				public static void LogEvent()
				{
					Analytics.LogEvent(CategoryName, ActionName, LabelName);
				}
			}

			public class BallonBlowTooBig : AnalyticsLabel<BallonBlowTooBig>
			{
				public static void LogEvent()
				{
					Analytics.LogEvent(CategoryName, ActionName, LabelName);
				}
			}

			public class BallonBlowInterrupted : AnalyticsLabel<BallonBlowInterrupted>
			{
				public static void LogEvent()
				{
					// Uses the same direct send as its three siblings; only the type, and with it
					// the AnalyticsLabel<T> statics, differs.
					Analytics.LogEvent(CategoryName, ActionName, LabelName);
				}
			}
		}
	}
}
