/// <summary>
/// Names the sound events that game code passes to M_Audio.PlayOneShot, such as a wall hit or a
/// button click.
/// </summary>
public enum AudioEventName {
	WhiteWallHit, DiamondHit, WallHit, WhitePointHit, GameOver, ShopItemUnlock, LevelUp, ButtonClick
}
