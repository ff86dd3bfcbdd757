/*
 * Where a drawn superblock is revealed, and its reveal time, one by default.
 */
using UnityEngine;

namespace BravoNor.Game
{
    public class DrawSuperblockAnimationConfig
    {
        public Vector3 RevealPosition;
        public float RevealTime = 1f;
    }
}
