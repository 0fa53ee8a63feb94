/*
 * Shows one child by index: SetView activates the entry of Objects at that index and deactivates
 * every other entry, so an index outside the array leaves all of them inactive.
 */
using UnityEngine;
using Welrotec.Core.Events;
using Welrotec.Core.Utils;
using Welrotec.Core.Animation;
using Welrotec.Core.Display;
using LitJson;
using Sprite = Welrotec.Core.Display.Sprite;

public class MultipleView : Sprite
{
    public GameObject[] Objects;
    private int Index;

    public MultipleView()
        : base()
    {
    }
    /// <summary>
    /// With no argument, the first entry is shown.
    /// </summary>
    public void init(int Index = 0)
    {
        this.Index = Index;
        SetView(this.Index);
    }
    public void SetView(int Id)
    {
        this.Index = Id;
        for (int i = 0; i < Objects.Length; i++)
        {
            if (this.Index == i)
            {
                Objects[i].SetActive(true);
            }
            else
            {
                Objects[i].SetActive(false);
            }
        }
    }

}
