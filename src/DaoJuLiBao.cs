/*
 * Lays out one row of an item bundle listing: a label at font size 30 and an icon shrunk from its
 * native pixel size. Each row's vertical position comes from its index.
 */
using UnityEngine;

public class DaoJuLiBao : MonoBehaviour {
    public UILabel label;
    public UISprite sprite;

    DaoJuUiRoot dj;

    void Start () {
    }

    public void Init(DaoJuUiRoot dj, int index, string str, string spriteName)
    {
        transform.localScale = new Vector3(1f, 1f, 1f);
        // Rows are spaced 50 units apart going down, for example index 0 at y 110 and index 2 at y
        // 10. The other overload starts at 135.
        transform.localPosition = new Vector3(0f, 110 - index * 50, 0f);
        transform.name = "new " + index;

        label.text = str;
        label.fontSize = 30;

        sprite.spriteName = spriteName;
        sprite.MakePixelPerfect();
        sprite.SetDimensions((int)(sprite.width * 0.7f), (int)(sprite.height * 0.7f));
    }

    public void Init(int index, string str, string spriteName)
    {
        transform.localScale = new Vector3(1f, 1f, 1f);
        transform.localPosition = new Vector3(0f, 135 - index * 50, 0f);
        transform.name = "new " + index;

        label.text = str;
        label.fontSize = 30;

        sprite.spriteName = spriteName;
        sprite.MakePixelPerfect();

        float scale = 0.7f;
        // Icons are scaled to 70% of native size, except tuoshen and shuishen, which use 50%.
        if (spriteName.Equals("tuoshen") || spriteName.Equals("shuishen"))
        {
            scale = 0.5f;
        }
        sprite.SetDimensions((int)(sprite.width * scale), (int)(sprite.height * scale));
    }
}
