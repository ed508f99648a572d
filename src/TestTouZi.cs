/*
 * Throws a die and sets which reward face it shows. StartThrow pushes the rigidbody and plays the
 * spin animation, and the first collision afterwards plays the dice sound once. SetJiangLi turns
 * the model to the face for a reward type, then spins its parent about the vertical axis.
 */
using UnityEngine;

public class TestTouZi : MonoBehaviour
{
    /// <summary>
    /// The default push is 300 straight up.
    /// </summary>
    public Vector3 force = new Vector3(0, 300, 0);
    public int rangeZ = 30;
    public int rangeX = 10;
    public Transform transRotateObject;
    public Transform transParentObject;
    private Vector3[] arrRotation;
    private Enum_JiangLiType type;
    public Animator animator;
    public bool isPlaySound;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void StartThrow()
    {
        rigidbody.AddForce(force);
        if (animator != null)
        {
            animator.Play("Rotate");
        }
        isPlaySound = false;
    }

    void OnCollisionEnter()
    {
        if (!isPlaySound)
        {
            SoundManager.PlayerSoundEffect(Enum_SoundEffect.ChouJiang_TouZi);
            isPlaySound = true;
        }
    }

    public enum Enum_JiangLiType
    {
        JinBiDai = 0,
        JinBiXiang = 1,
        ItemNuQi = 2,
        ItemRevive = 3,
        ItemEnergy = 4,
        ItemHp = 5,
    }

    public void SetJiangLi(Enum_JiangLiType type)
    {
        if (transRotateObject == null || transParentObject == null)
        {
            return;
        }
        // One rotation per reward type, indexed by the enum's value 0 to 5.
        arrRotation = new Vector3[6];
        arrRotation[0] = new Vector3(0, 180, 0);
        arrRotation[1] = new Vector3(0, 0, 90);
        arrRotation[2] = new Vector3(-90, -180, -90);
        arrRotation[3] = new Vector3(0, -180, -90);
        arrRotation[4] = new Vector3(90, -90, 0);
        arrRotation[5] = new Vector3(-180, 180, 0);
        // The parent is zeroed before the world rotation is set, so that rotation is applied with
        // the parent unturned.
        transParentObject.localEulerAngles = Vector3.zero;
        transRotateObject.eulerAngles = arrRotation[(int)type];

        // Turns the parent about its local Y axis by a value from RandomInRange(0, 180), varying
        // the die's heading each time.
        int iRotateZ = dradevan.Tools.ConstTools.RandomInRange(0, 180);
        transParentObject.localEulerAngles = new Vector3(0, iRotateZ, 0);
        this.type = type;
    }
}
