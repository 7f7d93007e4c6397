/*
 * Stand-in of the sprite package's SpriteBaseMirror, the base that PackedSpriteMirror extends. The
 * game uses none of its members, so it has none.
 */
public class SpriteBaseMirror
{
}
