/*
 * Builds the level editor's scene, places an obstacle in a level of length 112, and checks that
 * saving first refuses an empty file name and then asks before overwriting. Clearing with New and
 * loading the file must restore the dragged position exactly. The same file is then read by the
 * game's own item-group loader, which must give back the length and the obstacle's position.
 */
using System.IO;
using PathologicalGames;
using UnityEngine;
using dradevan.Event;
using dradevan.Item;
using Xunit;

public class MapEditorTests : TestEnv
{
    [Fact]
    public void SavedLevelLoadsBack()
    {
        Application.streamingAssetsPath = strDir;
        string strCwd = Directory.GetCurrentDirectory();
        Directory.SetCurrentDirectory(strDir); // the editor's XML folder is relative to it, as to Unity's project folder
        MapEditorManager editor = Program.BuildEditorScene();
        // Save is tried before any file name is typed, so the editor answers with its message
        // instead of writing a file.
        Steps("click:ZhangAi", "click:Btn_Length", "click:Length_112", "click:Btn_File", "click:Btn_Save");
        Assert.Equal("文件名不能为空", editor.messageBox.labelInfo.text);
        Steps("type:Input_FileName=Level1", "click:Btn_Save", "click:Btn_OK");
        Vector3 vPos = new Vector3(2.6667f, 0.5f, 30);
        editor.objModelList.transform.GetChild(0).position = vPos; // dragged in the scene view
        Steps("click:Btn_Save");
        Assert.Equal("文件已经存在,是否覆盖？", editor.messageBox.labelInfo.text);
        // Yes overwrites and New with Yes empties the model list, so only the load can bring the
        // model back.
        Steps("click:Btn_Yes", "click:Btn_OK", "click:Btn_New", "click:Btn_Yes");
        Assert.Equal(0, editor.objModelList.transform.childCount);
        Steps("click:Btn_Load");
        Assert.Equal(vPos, editor.objModelList.transform.GetChild(0).position);

        // the game reads it as one of a stage's item groups
        new GameObject("EventManager").AddComponent<EventManager>();
        new GameObject("ItemPool").AddComponent<SpawnPool>();
        ItemManager.strPoolName = "Item";
        // The buffer is keyed by the file name, and GetItemGroupData looks the group up by that
        // same name; LoadItemGroup writes the saved length into iLength.
        ItemGroupNode.LoadDataToBuffer("Level1.btb", editor);
        int iLength = 0;
        Transform root = new GameObject("Root").transform;
        GodBLL.GetItemGroupData("Level1.btb").LoadItemGroup(root, ref iLength, Matrix4x4.identity, GameMainBLL.viewModel);
        Assert.Equal(112, iLength);
        Assert.Equal(vPos, root.Find("ZhangAi").position);
        Application.streamingAssetsPath = null;
        Directory.SetCurrentDirectory(strCwd);
    }
}
