namespace Modes
{
	/// <summary>
	/// The menu names the day and rain modes DAY and RAIN, the game scene CLASSIC and WEATHER: one
	/// value, two names.
	/// </summary>
	public enum ModeTypes
	{
		CLASSIC,
		WEATHER,
		EXAM,
		ESCAPE,
		HARD,
		DAY = CLASSIC,
		RAIN = WEATHER
	}
}
