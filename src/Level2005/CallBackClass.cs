/*
 * Drives a chain of item combinations, each as a start handler that hides the items used and an
 * end handler that shows the result. Knife on book yields the basketball board and broken books.
 * Pencil and eraser yield pencil_down, and that pencil on the board yields the board holding the
 * pencil. Type on the broken books yields a spitball and a board trigger. The last type-on-board
 * step shows the finished board and turns the pencil board's collider on.
 */
using UnityEngine;

namespace Level2005
{
    public class CallBackClass : MonoBehaviour
    {
        public GameObject basketball_board;
        public GameObject books_broken;
        public GameObject book;
        public GameObject knife;
        public GameObject pencil;
        public GameObject eraser;
        public GameObject pencil_down;
        public GameObject basketball_board_pencil;

        public GameObject type;
        public GameObject spitball;
        public GameObject basketballFinish_type;
        public GameObject type_basketBoard_trigger;


        public void knife_book_start(string animationClipName, RaycastHit2D hit, EquiptNode myself)
        {
            book.gameObject.SetActive(false);
            knife.gameObject.SetActive(false);
        }

        public void knife_book(string animationClipName, RaycastHit2D hit, EquiptNode myself)
        {
            basketball_board.gameObject.SetActive(true);
            books_broken.gameObject.SetActive(true);
        }




        public void pencil_eraser_start(string animationClipName, RaycastHit2D hit, EquiptNode myself)
        {
            // Combining pencil and eraser is a middle step: input stays blocked only while the clip
            // plays, and the clip's end hands it back.
            StaticConstVariable.baseLevelMgr.GameState = GameState.GamePlayingAnim;
            pencil.gameObject.SetActive(false);
            eraser.gameObject.SetActive(false);
        }

        public void pencil_eraser(string animationClipName, RaycastHit2D hit, EquiptNode myself)
        {
            pencil_down.gameObject.SetActive(true);
        }





        public void pencil_book_start(string animationClipName, RaycastHit2D hit, EquiptNode myself)
        {
            pencil_down.gameObject.SetActive(false);
            basketball_board.gameObject.SetActive(false);
        }

        public void pencil_book(string animationClipName, RaycastHit2D hit, EquiptNode myself)
        {
            basketball_board_pencil.gameObject.SetActive(true);

        }




        public void type_brokenBook_start(string animationClipName, RaycastHit2D hit, EquiptNode myself)
        {
            type.gameObject.SetActive(false);
            books_broken.gameObject.SetActive(false);
        }

        public void type_brokenBook(string animationClipName, RaycastHit2D hit, EquiptNode myself)
        {
            spitball.gameObject.SetActive(true);
            // type is shown again after type_brokenBook_start hid it, so it stays available for
            // the board trigger step.
            type.gameObject.SetActive(true);
            
            type_basketBoard_trigger.gameObject.SetActive(true);
        }

        /// <summary>
        /// Nothing is hidden when this combination starts; all its work happens in the end handler.
        /// </summary>
        public void type_basketballBoardFinish_start(string animationClipName, RaycastHit2D hit, EquiptNode myself)
        {
            
        }
        public void type_basketballBoardFinish(string animationClipName, RaycastHit2D hit, EquiptNode myself)
        {
            basketballFinish_type.gameObject.SetActive(true);
            type_basketBoard_trigger.gameObject.SetActive(false);
            // The pencil board's collider is turned on only here, so it becomes hittable only
            // after the finish step has run.
            basketball_board_pencil.GetComponent<Collider2D>().enabled = true;
        }
    }
}
