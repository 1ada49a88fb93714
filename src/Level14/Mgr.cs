/*
 * Runs a path-drawing level on a grid of houses. Start numbers 25 houses row by row and seeds a
 * LineRenderer path at firstHouse. While the mouse is held, Update raycasts under the pointer. An
 * adjacent house becomes the new end of the path: it is marked walked, and the previous house's
 * collider is switched off. Otherwise, a temporary point trails the finger. The points list is the
 * shared state that AddPoint, RemovePoint and DrawLine keep in step with the drawn line, and
 * Victory checks after each step whether every house has been walked.
 */
using Helper;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Level14
{
    public class Mgr : MonoBehaviour
    {
        public List<HouseItem> houses;
        public List<Vector3> points = new List<Vector3>();
        public HouseItem firstHouse;
        public HouseItem currentHouse;
        public LineRenderer lineRender;

        public float width = 0.35f;
        public float z = 0;
        private Vector3 fingerPoint;
        void Start()
        {
            // Assumes houses holds at least 25 entries in scene order. Entry key = i*5 + j, so
            // houses[7] gets x=1, y=2.
            int key = 0;
            for (int i = 0; i < 5; i++)
            {
                for (int j = 0; j < 5; j++)
                {
                    houses[key].x = i;
                    houses[key].y = j;
                    key++;
                }
            }
            lineRender = GetComponent<LineRenderer>();
            // The start point is added before DrawLine so the line begins at firstHouse's
            // position, flattened to the configured z.
            AddPoint(new(firstHouse.transform.position.x, firstHouse.transform.position.y, z));
            currentHouse = firstHouse;
            DrawLine();
        }

        // Update is called once per frame
        void Update()
        {
            if (Input.GetMouseButton(0))
            {
                // Presses over UI elements are ignored, so the path never extends through
                // overlays.
                if (UIRoot.CheckGuiRaycastObjects())
                {
                    return;
                }
                RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector3.forward);
                if (hit.collider != null)
                {
                    HouseItem hitHouse = hit.collider.GetComponent<HouseItem>();
                    // The old house's collider is disabled, so later raycasts pass through it and
                    // the path cannot step back onto it.
                    if (currentHouse.isNext(hitHouse))
                    {
                        currentHouse.CloseCollider();
                        AddPoint(new(hitHouse.transform.position.x, hitHouse.transform.position.y, z));
                        currentHouse = hitHouse;
                        currentHouse.ShowPass();

                        DrawLine();
                        Victory();
                    }
                    else
                    {
                        // The finger position is appended, drawn and then removed straight away.
                        // The line shows a trailing segment to the finger this frame, while points
                        // keeps only house centers.
                        fingerPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                        fingerPoint = new(fingerPoint.x, fingerPoint.y, z);
                        AddPoint(fingerPoint);
                        DrawLine();
                        RemovePoint(fingerPoint);
                    }
                }
                else
                {
                    fingerPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                    fingerPoint = new(fingerPoint.x, fingerPoint.y, z);
                    AddPoint(fingerPoint);
                    DrawLine();
                    RemovePoint(fingerPoint);
                }

            }
            else if (Input.GetMouseButtonUp(0))
            {
                // On release, the finger point is removed again and the line redrawn, leaving only
                // the house-to-house path.
                RemovePoint(fingerPoint);
                DrawLine();
            }
        }

        /// <summary>
        /// Equal positions are skipped, so each position appears in points at most once.
        /// </summary>
        private void AddPoint(Vector3 point)
        {
            if (!points.Contains(point))
            {
                points.Add(point);
            }
        }

        private void RemovePoint(Vector3 point)
        {
            if (points.Contains(point))
            {
                points.Remove(point);
            }
        }

        private void DrawLine()
        {

            // positionCount is set before SetPositions so the renderer takes exactly the list's
            // points. The width is reapplied on every draw.
            lineRender.positionCount = points.Count;
            lineRender.SetPositions(points.ToArray());
            lineRender.startWidth = width;
            lineRender.endWidth = width;
        }

        /// <summary>
        /// Returns at the first house that is not walked. Victory0 is sent to the level manager
        /// only when every house in the list has isWalk set.
        /// </summary>
        public void Victory()
        {
            foreach (HouseItem house in houses)
            {
                if (!house.isWalk)
                {
                    return;
                }
            }
            StaticConstVariable.baseLevelMgr.GameResultAction(GameResult.Victory0);
        }
    }
}
