/*
 * Swaps a target sprite between an up image and a down image on press and release, and forwards
 * clicks to other objects through SendMessage. Start records the resting position and the target's
 * original atlas and sprite name, which the release branch restores. OnPress takes one of three
 * paths, in priority order: a position nudge, a sticky down state reported to a ButtonKeepingDwon
 * group, or a plain swap with optional rotation and callbacks. DownToUp and UpToDown let a group
 * controller set the image from outside.
 */
using UnityEngine;

public class ButtonController : MonoBehaviour {

    UIAtlas currentAtlas;
	//default sprite
    string currentSpriteName;
	
	public GameObject target;                 //要改变的部件
	public SpriteType spriteType;			//部件类型
	public string currSpriteName = null; 	//up状态下的图片名字
	public string nextSpriteName = null;		//down状态下的图片名字
	public bool isTheFirstPngRoted = false;       //第一个状态的图形方向变了.
	public bool isTheSecondPngRoted = false;      //第二个状态的图形方向变了.
    public bool isActionSprite = false;          //是否执行影响本身位置的操作
    public bool isAlwaysDown = false;          //  切换界面时始终保持Down状态，却不执行该按键应该执行的操作
    public GameObject obj_WindowDownParent;       //为MainUiRoot窗口下的按键准备着
    public bool isSendFunction = false;
    public bool isWortSprite = false;          //是否执行情侣背包按钮的状态
    //	下述参数为按键按下后调用的方法 
	public GameObject obj_target;  //调用函数的物件
    public string name_target;		//目标函数名称
    public int A_id;


	public enum SpriteType
	{
		UISprite,
		UISlicedSprite
	}
    Transform transOld;
    Vector3 v3Old;
	void Start () {
        v3Old = gameObject.transform.localPosition;
		getCurrentAtlas();

	}
	
	// get atlas and spriteName
	void getCurrentAtlas()
	{
		UISprite _uiSprite = getSprite();
		if(_uiSprite == null)
		{
			return;
		}
		currentAtlas = _uiSprite.atlas;
		currentSpriteName = _uiSprite.spriteName;

	}

	//获取按键的精灵或Slice
	UISprite getSprite()
	{
		if(target == null)
		{
			return null;
		}
		
		UISprite _uiSprite = null;
		
		switch(spriteType)
		{

		case SpriteType.UISprite:
			_uiSprite = target.GetComponent<UISprite>();
		break;

		
		case SpriteType.UISlicedSprite:
			break;
		}
		
		
		return _uiSprite;
	}
	
	//按键按下的动作
	void OnPress(bool isDown)
	{
        
		// Nothing happens, not even the click sound, unless nextSpriteName is non-null and
		// getSprite finds a sprite.
		if(nextSpriteName == null)
		{
			return;
		}
		UISprite _uiSprite = getSprite();
		if(_uiSprite == null)
		{
			return;
		}
        if (isDown)
        {
            SoundManager.PlayerSoundEffect(Enum_SoundEffect.UI_ButtonClick);
        }
        if (isActionSprite)
        {
            Vector3 v3OldMy = transform.localPosition;
            if (isDown)
            {
                // Press shifts the button 4 units left and 8 up, for example from (100, 50) to
                // (96, 58). This path moves the button and never changes its sprite.
                transform.localPosition = new Vector3(v3OldMy.x - 4, v3OldMy.y + 8, v3OldMy.z);
            }
            else
            {
                transform.localPosition = v3Old;
            }
        }
        else if (isAlwaysDown)
        {
            if (isDown)
            {
                _uiSprite.spriteName = nextSpriteName;
                
            }
            else
            {
                // Release keeps the down image rather than restoring the original, so the button
                // stays selected until a group controller calls DownToUp.
                _uiSprite.spriteName = nextSpriteName;
                if (obj_WindowDownParent != null)
                {
                    // The group resets every other button whose object name differs from this one.
                    obj_WindowDownParent.GetComponent<ButtonKeepingDwon>().SendMessage("KeepingDown",name);
                }
                if (isSendFunction && obj_target != null)
                {
                    // Needs a child named Label that has a UILabel. The argument joins its text
                    // and A_id, so label text Shop with A_id 3 gives Shop#3.
                    obj_target.SendMessage(name_target, transform.FindChild("Label").GetComponent<UILabel>().text + "#" + A_id);
                }
                if (dradevan.Tools.ConstValue.isButtonCS)
                {
                    _uiSprite.MakePixelPerfect();
                }
            }
           
        }
        else
        {
            if (isDown)
            {
			    // Returning when the image is already down keeps a repeated press from rotating
			    // the image a second time.
			    if (_uiSprite.spriteName.Equals(nextSpriteName))
			    {
				    return;
			    }
                _uiSprite.spriteName = nextSpriteName;
                // A turn happens only when exactly one image is marked as rotated. First-only
                // turns -90 on press and +90 on release, second-only does the reverse, so each
                // pair cancels out. Both or neither marked means no turn.
                if (isTheFirstPngRoted)
                {
                    if (!isTheSecondPngRoted)
                    {
                        _uiSprite.transform.Rotate(new Vector3(0, 0, -90));
                        _uiSprite.MakePixelPerfect();
                    }
                }
                else if (isTheSecondPngRoted)
			    {
                    _uiSprite.transform.Rotate(new Vector3(0, 0, 90));
                    _uiSprite.MakePixelPerfect();
			    }
            }
            else
            {
                _uiSprite.atlas = currentAtlas;
                if (_uiSprite.spriteName.Equals(currentSpriteName))
                {
                    Debug.Log("---33333333-------isDown = " + isDown + "   currentSpriteName = " + currentSpriteName);
                    return;
                }

                _uiSprite.spriteName = currentSpriteName;
                if (isTheFirstPngRoted)
                {
                    if (!isTheSecondPngRoted)
                    {
                        _uiSprite.transform.Rotate(new Vector3(0, 0, 90));
                        _uiSprite.MakePixelPerfect();
                    }
                }
                else if (isTheSecondPngRoted)
                {
                    _uiSprite.transform.Rotate(new Vector3(0, 0, -90));
                    _uiSprite.MakePixelPerfect();
                }
                if (isSendFunction && obj_target != null)
                {
                    // The flag is cleared before sending, so this callback fires on the first
                    // release only, until something sets the flag again.
                    isSendFunction = false;
                    obj_target.SendMessage(name_target);
                }
            }
            // Sends the press state on both press and release, but an early return above skips it.
            // obj_target must be assigned.
            if (isWortSprite)
            {
                obj_target.SendMessage(name_target, isDown);
            }
        }
	}

    //  按键都是从Down状态切换到Up状态
	public void DownToUp()
	{
		UISprite _uiSprite = getSprite();
		if(_uiSprite == null)
		{
			return;
		}
		_uiSprite.spriteName = currSpriteName;
        if (dradevan.Tools.ConstValue.isButtonCS)
        {
            _uiSprite.MakePixelPerfect();
        }
	}

    // 从Up状态切换到Down状态
	public void UpToDown()
	{
        UISprite _uiSprite = getSprite();
		if(_uiSprite == null)
		{
			return;
		}
		_uiSprite.spriteName = nextSpriteName;
        if (dradevan.Tools.ConstValue.isButtonCS)
        {
            _uiSprite.MakePixelPerfect();
        }
	}
}
