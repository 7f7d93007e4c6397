/*
 * Stand-in of the sprite package's UVAnimation, kept for its ANIM_END_ACTION type, which TextureAnim
 * stores. The game names no value of it, so it has none.
 */
public class UVAnimation
{
	public enum ANIM_END_ACTION
	{
	}
}
