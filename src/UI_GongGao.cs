/*
 * Announcement dialog. Awake shows the version, and Init builds one numbered label per
 * announcement line from a prefab under objPanel. ClickOK closes the dialog, first opening the
 * login view unless it was opened from settings.
 */
using UnityEngine;
using dradevan.Tools;

public class UI_GongGao : MonoBehaviour
{
    public GameObject objPanel;
    bool isSetting;
    public UILabel labelVersion;
    void Awake()
    {
        labelVersion.text = ConstValue.version.ToString();
    }

    void Start()
    {

    }

    public void Init(string[] data_gongGao, bool isSetting)
    {
        // Labels start at (-190, 290) and step 60 down, so the third line (i = 2) lands at y =
        // 170.
        int _offsetX = -190;
        int _offsetY = 290;

        this.isSetting = isSetting;

        for (int i = 0; i < data_gongGao.Length; i++)
        {
            string kPrefab_LabelNode = "GongGao_LabelNode";
            string path = ConstTools.GetPrefabPath(kPrefab_LabelNode, Enum_PrefabType.UI);
            GameObject _obj = Resources.Load(path) as GameObject;
            GameObject _objLabel = Instantiate(_obj, Vector3.zero, Quaternion.identity) as GameObject;
            // Numbering is one-based, so the first line reads 1、 followed by its text.
            int sum = i + 1;
            _objLabel.transform.parent = objPanel.transform;
            _objLabel.name = kPrefab_LabelNode + "_" + sum;
            _objLabel.transform.localPosition = new Vector3(_offsetX, _offsetY - i * 60, 0);
            _objLabel.transform.localScale = Vector3.one;
            _objLabel.transform.GetComponent<UILabel>().text = sum + "、" + data_gongGao[i];
        }


    }

    public void ClickOK()
    {

        // When opened from settings, nothing else happens before the dialog is destroyed.
        if (isSetting)
        {


        }
        else
        {
            MainMenuBLL.ins.LoadViewLogin();
        }

        DestroyImmediate(this.gameObject);
    }



    void OnEnable()
    {

    }
}
