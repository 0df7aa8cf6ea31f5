using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace WelbeVel.Menus
{
    public class ScrollMenu : MonoBehaviour
    {
        // Row index, made from the prefab under the scroll rect's content when it is missing; the rows' backgrounds take the colours in turn.
        protected T CreateRowsIfNotExist<T>(T prefab, List<T> rows, int index, ScrollRect scrollRect, Color[] colors) where T : RowMenuItem
        {
            while (rows.Count <= index)
            {
                T row = Instantiate(prefab);
                row.transform.parent = scrollRect.content;
                row.background.color = colors[rows.Count % colors.Length];
                rows.Add(row);
            }
            return rows[index];
        }

        protected void SetRowsActive<T>(ref List<T> rows, bool active) where T : Component
        {
            foreach (T row in rows)
            {
                row.gameObject.SetActive(active);
            }
        }
    }
}
