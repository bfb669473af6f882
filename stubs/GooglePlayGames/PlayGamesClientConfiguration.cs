// Stand-in for the Google Play Games plug-in: client configuration (holds nothing the stand-in uses).
namespace GooglePlayGames.BasicApi
{
	public class PlayGamesClientConfiguration
	{
		public class Builder
		{
			public Builder EnableSavedGames() { return this; }

			public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
		}
	}
}

namespace GooglePlayGames.BasicApi.SavedGame
{
	// Only here so that the namespace exists for MyGPGSManager's using.
	public interface ISavedGameClient { }
}
