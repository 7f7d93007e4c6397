/*
 * Adds no members; gives packed sprites a distinct SpriteBaseMirror type.
 */
using UnityEngine;

public class PackedSpriteMirror : SpriteBaseMirror
{
}
