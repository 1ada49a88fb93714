using UnityEngine;
namespace Level12
{
    public class Mgr : SingletonMono<Mgr>
    {
        void Start()
        {

        }
        public Vector3 GotoNearPos(Vector3 pos)
        {
            // Always returns the origin, so GotoNearPos tweens the piece to world zero.
            return Vector3.zero;

        }


        /// <summary>
        /// Reports victory unconditionally to the level manager.
        /// </summary>
        public void Victory()
        {
            StaticConstVariable.baseLevelMgr.GameResultAction(GameResult.Victory0);
        }
    }
}
