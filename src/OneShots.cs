/*
 * The one-shot clips of SoundEffects.oneShots, by index; 0 plays on the coin source.
 */
public enum OneShots
{
	Coin,
	Break
}
