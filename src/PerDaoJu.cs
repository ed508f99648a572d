/*
 * Holds one item slot of the endless screens, filled from one column of Text.arrItemText_Endless:
 * row 0 gives the sprite, row 2 the text and row 3 the numeric id.
 */
using UnityEngine;

public class PerDaoJu : MonoBehaviour {

    public int id;
    public int index;

    public UISprite spriteIcon;
    public EndlessRoot endless;

    public EndlessStart endless2;

    public PerDaoJu per;

    public string strText;

	// Use this for initialization
	void Start () {
	
	}

    /// <summary>
    /// 初始化，根据 跑马灯表的东西进行初始化
    /// </summary>
    /// <param name="endless"></param>
    /// <param name="index"></param>
    public void Init(EndlessRoot endless, int index)
    {
        this.endless = endless;
        this.index = index;

        this.spriteIcon.spriteName = Text.arrItemText_Endless[0, index];
        this.spriteIcon.MakePixelPerfect();
        this.strText = Text.arrItemText_Endless[2, index];
        // int.Parse throws if row 3 of that column isn't an integer, and index must be a valid
        // column.
        this.id = int.Parse(Text.arrItemText_Endless[3, index]);

    }

    public void Init(EndlessStart endless, int index)
    {
        // Same filling as the EndlessRoot overload, but the owner goes to endless2 instead.
        this.endless2 = endless;
        this.index = index;

        this.spriteIcon.spriteName = Text.arrItemText_Endless[0, index];
        this.spriteIcon.MakePixelPerfect();
        this.strText = Text.arrItemText_Endless[2, index];
        this.id = int.Parse(Text.arrItemText_Endless[3, index]);
    }

}
