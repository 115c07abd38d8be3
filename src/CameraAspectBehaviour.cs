/*
 * Sorts the main camera's aspect ratio into one of four bands and applies that band's offsets to
 * GR_Alignment objects, kept in separate left and right lists; the 4:3 band also scales them.
 * Awake sets the static Instance and creates both lists, so AddNapkin works only after Awake has
 * run. AspectReposition updates every registered item, while AspectRepositionOne updates a single
 * item, whether or not it was registered. Both write the static Aspect field.
 */
using UnityEngine;
using System.Collections.Generic;

public class CameraAspectBehaviour : MonoBehaviour
{
    /// <summary>
    /// Shared by all code through the class; it holds wide until a repositioning call runs, and
    /// after that whichever band was classified last.
    /// </summary>
    public static Aspects Aspect = Aspects.wide;

    private List<GR_Alignment> LeftNapkins;
    private List<GR_Alignment> RightNapkins;

    [Header("for 16:10")]
    public Vector2 rightOffsets16t10;
    public Vector2 leftOffsets16t10;
    [Header("for 16:9")]
    public Vector2 rightOffsets16t9;
    public Vector2 leftOffsets16t9;
    [Header("for 4:3")]
    public Vector2 rightOffsets4t3;
    public Vector2 leftOffsets4t3;

    public static CameraAspectBehaviour Instance;

    void Awake()
    {
        Instance = this;
        LeftNapkins = new List<GR_Alignment>();
        RightNapkins = new List<GR_Alignment>();
    }

    public void AddNapkin(GR_Alignment napkin, bool isRight)
    {
        if (isRight)
        {
            RightNapkins.Add(napkin);
        }
        else
        {
            LeftNapkins.Add(napkin);
        }

    }

    public void AspectReposition()
    {
        // The ratio is scaled by 100 and truncated, so 16:9 (1.777…) gives 177, 16:10 (1.6) gives
        // 160 and 4:3 (1.333…) gives 133. The bands are 171–179 for wide, 130–140 for iPad and
        // 159–170 for 16:10. Anything else, such as 150 or 216, falls to other.
        int aspectRatio = (int)(Camera.main.aspect * 100);

        if (aspectRatio == 177 || (aspectRatio < 180 && aspectRatio > 170))
        {
            Aspect = Aspects.wide;

            Reposition(LeftNapkins, leftOffsets16t9);
            Reposition(RightNapkins, rightOffsets16t9);
        }
        else if (aspectRatio == 133 || (aspectRatio <= 140 && aspectRatio >= 130))
        {
            Aspect = Aspects.iPad;

            // Only this band writes localScale, setting it to 0.9 on every axis. The other bands
            // leave whatever scale an item already has.
            Rescaling(LeftNapkins, 0.9f);
            Rescaling(RightNapkins, 0.9f);
            Reposition(LeftNapkins, leftOffsets4t3);
            Reposition(RightNapkins, rightOffsets4t3);
        }
        else if (aspectRatio == 160 || (aspectRatio <= 170 && aspectRatio >= 159))
        {
            Aspect = Aspects.t1610;

            Reposition(LeftNapkins, leftOffsets16t10);
            Reposition(RightNapkins, rightOffsets16t10);
        }
        else
        {
            Aspect = Aspects.other;

            // Outside the known bands, offsets are set to zero on both sides.
            Reposition(LeftNapkins, Vector2.zero);
            Reposition(RightNapkins, Vector2.zero);
        }
    }

    public void AspectRepositionOne(GR_Alignment item, bool isRight)
    {
        // Uses the same truncation and band limits as AspectReposition. Offsets and scale are
        // separate properties, so the order of RepositionOne and RescalingOne does not change the
        // result.
        int aspectRatio = (int)(Camera.main.aspect * 100);

        if (aspectRatio == 177 || (aspectRatio < 180 && aspectRatio > 170))
        {
            Aspect = Aspects.wide;

            if (isRight)
            {
                RepositionOne(item, rightOffsets16t9);
            }
            else
            {
                RepositionOne(item, leftOffsets16t9);
            }
        }
        else if (aspectRatio == 133 || (aspectRatio <= 140 && aspectRatio >= 130))
        {
            Aspect = Aspects.iPad;

            if (isRight)
            {
                RepositionOne(item, rightOffsets4t3);
                RescalingOne(item, 0.9f);
            }
            else
            {
                RepositionOne(item, leftOffsets4t3);
                RescalingOne(item, 0.9f);
            }
        }
        else if (aspectRatio == 160 || (aspectRatio <= 170 && aspectRatio >= 159))
        {
            Aspect = Aspects.t1610;

            if (isRight)
            {
                RepositionOne(item, rightOffsets16t10);
            }
            else
            {
                RepositionOne(item, leftOffsets16t10);
            }
        }
        else
        {
            Aspect = Aspects.other;

            if (isRight)
            {
                RepositionOne(item, Vector2.zero);
            }
            else
            {
                RepositionOne(item, Vector2.zero);
            }
        }
    }

    /// <summary>
    /// Forwards the offset's x and y to SetOffsets on each item in the list.
    /// </summary>
    void Reposition(List<GR_Alignment> items, Vector2 offset)
    {
        foreach (GR_Alignment item in items)
        {
            item.SetOffsets(offset.x, offset.y);
        }
    }

    /// <summary>
    /// Replaces each item's localScale with a uniform value rather than multiplying it.
    /// </summary>
    void Rescaling(List<GR_Alignment> items, float value)
    {
        foreach (GR_Alignment item in items)
        {
            item.transform.localScale = new Vector3(value, value, value);
        }
    }

    void RepositionOne(GR_Alignment item, Vector2 offset)
    {
        item.SetOffsets(offset.x, offset.y);
    }

    void RescalingOne(GR_Alignment item, float value)
    {
        item.transform.localScale = new Vector3(value, value, value);
    }
}
