/*
 * References that one quick compose row fills: fragment and result icons with counts.
 */
using UnityEngine;

public class QuickHeChengItem : MonoBehaviour
{
    public UILabel lblBefore;
    public UISprite spBefore;

    public UILabel lblAfter;
    public UISprite spAfter;
}
