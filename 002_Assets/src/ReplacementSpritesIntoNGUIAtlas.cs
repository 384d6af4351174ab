/*
 * Rescales the sprite data of the listed NGUI atlases in place by an integer factor: Squeeze
 * divides position, size and borders by it, and Expand multiplies them. The coefficient is
 * truncated to an int on every use, so 2.5 acts as 2.
 */
using System;
using UnityEngine;

public class ReplacementSpritesIntoNGUIAtlas : MonoBehaviour
{
    public UIAtlas[] Atlases;
    /// <summary>
    /// Must be at least 1 after truncation, since a value of 0 makes Squeeze divide by zero.
    /// </summary>
    public double Сoefficient = 2;

    /// <summary>
    /// deprecated. Метод измененяет размер спрайта, но не изменяет bounding box
    /// </summary>

    public void Squeeze()
    {
        for (int j = 0; j < Atlases.Length; j++)
        {
            var spriteDataList = Atlases[j].spriteList;
            for (int i = 0; i < spriteDataList.Count; i++)
            {
                UISpriteData item = spriteDataList[i];

                // Integer division drops remainders, so a sprite 101 wide becomes 50 at
                // coefficient 2, and Expand brings it back to 100, not 101.
                item.height /= (int)Сoefficient;
                item.width /= (int)Сoefficient;
                item.x /= (int)Сoefficient;
                item.y /= (int)Сoefficient;
                // A border that divides evenly is simply divided; otherwise the remainder is added
                // back. For example, at coefficient 2 a border of 5 becomes 2 + 1 = 3, while a
                // border of 4 becomes 2.
                item.borderBottom = item.borderBottom % (int)Сoefficient == 0 ? (int)Math.Floor((double)item.borderBottom / (int)Сoefficient) : (int)Math.Floor((double)item.borderBottom / (int)Сoefficient) + item.borderBottom % (int)Сoefficient;
                item.borderLeft = item.borderLeft % (int)Сoefficient == 0 ? (int)Math.Floor((double)item.borderLeft / (int)Сoefficient) : (int)Math.Floor((double)item.borderLeft / (int)Сoefficient) + item.borderLeft % (int)Сoefficient;
                item.borderRight = item.borderRight % (int)Сoefficient == 0 ? (int)Math.Floor((double)item.borderRight / (int)Сoefficient) : (int)Math.Floor((double)item.borderRight / (int)Сoefficient) + item.borderRight % (int)Сoefficient;
                item.borderTop = item.borderTop % (int)Сoefficient == 0 ? (int)Math.Floor((double)item.borderTop / (int)Сoefficient) : (int)Math.Floor((double)item.borderTop / (int)Сoefficient) + item.borderTop % (int)Сoefficient;
            }
        }
    }

    public void Expand()
    {
        for (int j = 0; j < Atlases.Length; j++)
        {
            var spriteDataList = Atlases[j].spriteList;
            for (int i = 0; i < spriteDataList.Count; i++)
            {
                UISpriteData item = spriteDataList[i];

                // Every field is multiplied directly, so Expand exactly undoes Squeeze only for
                // values that Squeeze did not round.
                item.height *= (int)Сoefficient;
                item.width *= (int)Сoefficient;
                item.x *= (int)Сoefficient;
                item.y *= (int)Сoefficient;
                item.borderBottom *= (int)Сoefficient;
                item.borderLeft *= (int)Сoefficient;
                item.borderRight *= (int)Сoefficient;
                item.borderTop *= (int)Сoefficient;
            }
        }
    }
}
