/*
 * Holds the state of one pooled item on the road (pickup, obstacle or enemy) and resets it on each
 * spawn and despawn. OnSpawned gives a new index, clears the delete state, resets the enemy,
 * starts movement if flagged and shows hidden triggers again. OnDespawned undoes movement, falling
 * physics and callbacks. Movement is handed to an ItemMove that ItemManager tracks. Items go back
 * to the pool through ItemManager.AddNode2Buff, guarded by enumDeleteState so an item is sent only
 * once per use. The node can also burst money, or spawn a drop chosen by RoadManager at its place
 * on the road.
 */
using PathologicalGames;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using dradevan.Item;
using dradevan.Road;

namespace dradevan.Item
{
    public class ItemNode : MonoBehaviour
    {

        public delegate void DeleItemInViewBuffer(ItemNode node);
        public delegate void DestroySelf();
        public Enum_ItemID itemID=Enum_ItemID.None;
        /// <summary>
        /// Set from a shared counter on each spawn, and used by Equals. It wraps to 0 after 999999,
        /// so it is unique only among recent spawns.
        /// </summary>
        public int iIndex;
        public Enum_ItemType type;
        public Enum_EnemyType enemyType = Enum_EnemyType.None;
        public int iEnemyLevel = 1;
        public int iHurtNum;
        [HideInInspector]
        public List<ItemTrigger> listTriggerHide = new List<ItemTrigger>();
        public Transform transBottomPoint;
        GameObject objTriggerParent;
        public bool isShowInEditor = true;

        public List<GameObject> listMaterialObj = new List<GameObject>();
        public string strPrefabName;

        public bool isNeedScaleTrigger;
        public ItemTrigger triggerNeedScaleAfterSpeedUp;
        [HideInInspector]
        public float fScaleTriggerBaseSize;
        [HideInInspector]
        public bool isHaveGroup = true;
        [HideInInspector]
        public int iParentGroupIndex = -1;
        public bool isStartMove;
        public float fMoveSpeed = 0f;
        Enum_ItemRoad itemRoad = Enum_ItemRoad.Middle;
        [HideInInspector]
        public int iDelayMoveKey = -1;

        public GameObject objShadow;
        public GameObject objColliderTirgger;
        public Money_EnemyBurst scriptBurstItem;

        public GameObject objEnemyJumpTrigger;
        [HideInInspector]
        public Enum_EnemyShowCondition enemyShowCondition;
        public int iEnemyJumpOutDistance;
        public bool isPlaySoundBusMove;
        [HideInInspector]
        public Enum_ItemTriggerEffectType triggerEffectType;
        [HideInInspector]
        public int iTriggerEffectIndex;

        public DeleItemInViewBuffer OnDeleItemInViewBuffer;
        [HideInInspector]
        public EnemyAction scriptEnemyAction;
        [HideInInspector]
        public bool isBossDead;
        [HideInInspector]
        public ItemMove scriptItemMove;
        static public int iCounter = 0;
        [HideInInspector]
        public Vector3 v3StartLocalPosition;
        [HideInInspector]
        public bool isFallItem;

        [HideInInspector]
        public Enum_DeleteState enumDeleteState;
        public DestroySelf OnDestroySelf;
        [HideInInspector]
        public float fDistance2Player;
        /// <summary>
        /// Runs each time the pool hands out this object. Old coroutines are stopped first so a
        /// delayed bomb from the last use cannot fire. EnemyAction is cached before Reset and
        /// StartMove run. The hidden-trigger list is cleared only after every entry is active
        /// again.
        /// </summary>
        void OnSpawned()
        {
            StopAllCoroutines();
            if ("IronArraw" == this.strPrefabName)
            {
                Debug.Log("IronArraw正在创建，obj名为" + this.gameObject.name);
            }
            if (this.objTriggerParent == null)
            {
                Transform tempTransFind = transform.FindChild("Triggers");
                if (tempTransFind != null)
                {
                    this.objTriggerParent = tempTransFind.gameObject;
                }
            }

            InitIndex();

            enumDeleteState = Enum_DeleteState.None;

            GetEnemyScript();
            Reset();
            if (isStartMove)
            {
                StartMove();
            }

            if (type == Enum_ItemType.Collider && objColliderTirgger != null)
            {
                objColliderTirgger.collider.enabled = true;
            }

            for (int j = listTriggerHide.Count, i = 0; i < j; i++)
            {
                listTriggerHide[i].gameObject.SetActive(true);
            }
            listTriggerHide.Clear();

            fDistance2Player = 0f;
        }

        /// <summary>
        /// Undoes what the last use set up. The pending timer is cleared, the item is taken out of
        /// ItemManager's move list and its ItemMove component is destroyed. A falling item gets its
        /// model hidden and its physics frozen. OnDestroySelf fires once and is then cleared, so a
        /// later despawn does not call the old handler.
        /// </summary>
        void OnDespawned()
        {
            StopAllCoroutines();
            if ("IronArraw" == strPrefabName)
            {
                Debug.Log("IronArraw正在回收，obj名为" + this.gameObject.name);
            }
            if (iDelayMoveKey != -1)
            {
                TimeCounter.ClearTimeData(iDelayMoveKey);
                iDelayMoveKey = -1;
            }

            enumDeleteState = Enum_DeleteState.Delete;

            isBossDead = false;

            isStartMove = false;
            if (scriptItemMove != null)
            {
                if (scriptItemMove.OnRemoveMoveItem != null)
                {
                    scriptItemMove.OnRemoveMoveItem(scriptItemMove);
                    scriptItemMove.OnRemoveMoveItem = null;
                }
                Destroy(scriptItemMove);
                scriptItemMove = null;
            }

            ShowTriggers();

            if (isFallItem)
            {
                ShowHideModel(false);
                collider.enabled = false;
                rigidbody.useGravity = false;
                rigidbody.isKinematic = true;
            }
            if (OnDestroySelf != null)
            {
                OnDestroySelf();
                OnDestroySelf = null;
            }

            if (scriptBurstItem != null)
            {
                scriptBurstItem.enabled = false;
            }
        }

        /// <summary>
        /// Runs once per instance, not per spawn, so the base size is read from the prefab's
        /// original box.
        /// </summary>
        void Awake()
        {
            if (isNeedScaleTrigger && triggerNeedScaleAfterSpeedUp != null)
            {
                BoxCollider boxCollider = triggerNeedScaleAfterSpeedUp.collider as BoxCollider;
                if (boxCollider != null)
                {
                    fScaleTriggerBaseSize = boxCollider.size.z;
                }
            }
        }

        void Start()
        {



        }

        /// <summary>
        /// Sizes the jump trigger's box to the given depth and centres it at minus half that depth,
        /// so it covers from the item back to -d. For d=30 it has size 30 and centre -15, covering
        /// z -30 to 0. The shift floors odd values: 31 gives centre -15.
        /// </summary>
        public void InitEnemyJumpTrigger(int iJumpOutDistance)
        {
            iEnemyJumpOutDistance = iJumpOutDistance;
            if (objEnemyJumpTrigger != null)
            {
                BoxCollider boxCollider = objEnemyJumpTrigger.collider as BoxCollider;
                Vector3 v3Size = boxCollider.size;
                v3Size.z = iJumpOutDistance;
                boxCollider.size = v3Size;

                v3Size = boxCollider.center;
                v3Size.z = -(iEnemyJumpOutDistance >> 1);
                boxCollider.center = v3Size;
            }
        }

        /// <summary>
        /// The lane comes from the sign of local x, where anything within 0.00001 of 0 counts as
        /// Middle. A prefab name containing "Left" or "Right" overrides that. "Right" is checked
        /// last, so it wins if both appear.
        /// </summary>
        public void InitItemRoad()
        {
            float f = transform.localPosition.x;
            if (f < 0.00001f && f > -0.00001f)
            {
                itemRoad = Enum_ItemRoad.Middle;
            }
            else if (f < 0)
            {
                itemRoad = Enum_ItemRoad.Left;
            }
            else
            {
                itemRoad = Enum_ItemRoad.Right;
            }

            int iIndex = strPrefabName.IndexOf("Left");
            if (iIndex != -1)
            {
                itemRoad = Enum_ItemRoad.Left;
            }
            iIndex = strPrefabName.IndexOf("Right");
            if (iIndex != -1)
            {
                itemRoad = Enum_ItemRoad.Right;
            }
        }
        public void HideTriggers()
        {
            if (this.objTriggerParent != null)
            {
                this.objTriggerParent.SetActive(false);
            }
        }

        private void ShowTriggers()
        {
            if (this.objTriggerParent != null)
            {
                this.objTriggerParent.SetActive(true);
            }
        }

        /// <summary>
        /// Takes the counter, then moves it on and wraps it: a counter of 999999 gives iIndex
        /// 999999 and resets to 0.
        /// </summary>
        void InitIndex()
        {
            iIndex = iCounter;
            iCounter = ++iCounter < 1000000 ? iCounter : 0;
        }

        public void InitStartPosition()
        {
            v3StartLocalPosition = transform.localPosition;
        }

        public void ShowHideModel(bool isShow)
        {
            for (int i = 0, length = listMaterialObj.Count; i < length; i++)
            {
                listMaterialObj[i].SetActive(isShow);
            }
        }

        /// <summary>
        /// Directed movement: the item travels toward its local position plus direct and is snapped
        /// there after fMoveTime. An acceleration whose size is 0.00001 or less leaves acceleration
        /// off. An existing ItemMove is reused.
        /// </summary>
        public void StartMove(float accelerate, Vector3 direct, float fMoveTime)
        {
            scriptItemMove = this.transform.GetComponent<ItemMove>();
            if (!scriptItemMove)
            {
                scriptItemMove = this.gameObject.AddComponent<ItemMove>();
            }
            scriptItemMove.itemNode = this;
            if (Mathf.Abs(accelerate) > 0.00001f)
            {
                scriptItemMove.accelerate = accelerate;
            }
            scriptItemMove.InitWithDirect(direct, fMoveTime);
            isStartMove = true;
            ShowHideModel(true);
            ItemManager.ins.AddMoveItem(scriptItemMove);
        }

        /// <summary>
        /// Squared distance on the ground plane (x and z only), so comparisons must use squared
        /// limits. An offset of 3 in x and 4 in z gives 25.
        /// </summary>
        public void CounterDistance()
        {
            Vector2 playerPos = new Vector2();
            playerPos.x = PlayerManager.ins.transform.position.x;
            playerPos.y = PlayerManager.ins.transform.position.z;
            Vector2 itemPos = new Vector2();
            itemPos.x = transform.position.x;
            itemPos.y = transform.position.z;

            float x = playerPos.x - itemPos.x;
            float y = playerPos.y - itemPos.y;
            fDistance2Player = x * x + y * y;

        }
        /// <summary>
        /// Coroutines cannot start on an inactive object, so an inactive item is skipped.
        /// Otherwise, after the delay it bursts 8 coins and returns to the pool.
        /// </summary>
        public void StartBomb(float delay)
        {
            if (!this.gameObject.activeSelf)
            {
                return;
            }
            StartCoroutine(BombDelay(delay));
        }

        IEnumerator BombDelay(float time)
        {
            yield return new WaitForSeconds(time);
            EnemyAction.CreateMoney(8, Enum_BurstMoneyType.fly, this.transform);
            AddToBuffer();
        }

        /// <summary>
        /// iHurtNum picks the entry in PlayerManager.lstBurstMoney. Integer Random.Range leaves out
        /// its upper bound, hence the +1: min 2 and max 5 give 2 to 5 coins. A drop roll follows
        /// the coins.
        /// </summary>
        public void BurstMoneyBySkill()
        {
            if (iHurtNum < 0)
            {
                return;
            }
            if (!this.gameObject.activeSelf)
            {
                return;
            }
            int iNum = UnityEngine.Random.Range(PlayerManager.lstBurstMoney[iHurtNum].iMinMoney, PlayerManager.lstBurstMoney[iHurtNum].iMaxMoney + 1);
            EnemyAction.CreateMoney(iNum, Enum_BurstMoneyType.fly, transform);
            BurstDaoju_FromZhangAi();
        }

        /// <summary>
        /// Finds the item's distance along the run: the player's summed straight distance plus how
        /// far the item lies ahead along the player's forward. At 100 with the item 12 ahead, this
        /// gives 112, which RoadManager uses to choose a drop.
        /// </summary>
        public void BurstDaoju_FromZhangAi()
        {
            float fDis=PlayerManager.ins.attrSumStraightDis;
            fDis+=Vector3.Dot(PlayerManager.ins.transform.forward, transform.position - PlayerManager.ins.transform.position);
            Enum_ItemID id = RoadManager.ins.OnRoadDrop(fDis,Enum_DropFrom.障碍);

            BurstDaoJu(id);
           
        }

        /// <summary>
        /// None means no drop. The prefab name is column 4 of the text table row for the id.
        /// CreateSingleItem has already set the height to the road; this keeps that y, takes this
        /// item's x and z and faces the player's way.
        /// </summary>
        void BurstDaoJu(Enum_ItemID eDaoJu)
        {
          
            if (eDaoJu == Enum_ItemID.None)
            {
                return;
            }
            string sName = Text.arrItem_Name_MiaoShu[(int)eDaoJu, 4];
            Vector3 v3=transform.position;
            ItemNode node = ItemManager.CreateSingleItem(sName);
            float fTempYPos = node.transform.position.y;
            v3.y = fTempYPos;
            node.transform.position = v3;
            node.transform.rotation = PlayerManager.ins.transform.rotation;
            if (node.scriptBurstItem != null)
            {
                node.scriptBurstItem.enabled = true;
            }
        }
        /// <summary>
        /// Like the directed overload, but the item travels along its own local back direction
        /// without end, and fMoveSpeed is not checked.
        /// </summary>
        public void StartMove(float accelerate)
        {
            scriptItemMove = this.transform.GetComponent<ItemMove>();
            if (!scriptItemMove)
            {
                scriptItemMove = this.gameObject.AddComponent<ItemMove>();
            }
            scriptItemMove.itemNode = this;
            if (Mathf.Abs(accelerate) > 0.00001f)
            {
                scriptItemMove.accelerate = accelerate;
            }
            scriptItemMove.Init();
            isStartMove = true;
            ShowHideModel(true);
            ItemManager.ins.AddMoveItem(scriptItemMove);
        }

        /// <summary>
        /// Moves the item from world space into the UI camera's space at the same screen point, so
        /// it seems not to jump, then ItemFly takes it to its target.
        /// </summary>
        public void EnergyFly()
        {
            ItemFly itemFLy = this.transform.GetComponent<ItemFly>();
            if (itemFLy == null)
            {
                itemFLy = this.gameObject.AddComponent<ItemFly>();
            }
            Vector3 v31 = Camera.main.WorldToScreenPoint(this.transform.position);

            Vector3 v32 = GameMainBLL.ins.cameraUI.ScreenToWorldPoint(v31);
            this.transform.position = v32;
            itemFLy.Set(Enum_ItemFlyType.FlyToTarget, this);
        }
        /// <summary>
        /// Does nothing when fMoveSpeed is not above 0.00001. OnSpawned calls this when isStartMove
        /// is set on the prefab.
        /// </summary>
        public void StartMove()
        {
            if (fMoveSpeed <= 0.00001f)
            {
                return;
            }
            scriptItemMove = this.transform.GetComponent<ItemMove>();
            if (!scriptItemMove)
            {
                scriptItemMove = this.gameObject.AddComponent<ItemMove>();
            }
            scriptItemMove.itemNode = this;
            scriptItemMove.Init();
            isStartMove = true;
            ShowHideModel(true);
            ItemManager.ins.AddMoveItem(scriptItemMove);

            if (isPlaySoundBusMove)
            {
                SoundManager.PlayerSoundEffect(Enum_SoundEffect.Game_BusMove);
            }
        }

        /// <summary>
        /// Turns on gravity and collision for a dropped coin. isFallItem makes OnDespawned put the
        /// physics back.
        /// </summary>
        public void StartFall_Money()
        {
            ShowHideModel(true);
            collider.enabled = true;
            rigidbody.useGravity = true;
            rigidbody.isKinematic = false;
            isFallItem = true;
        }

        void GetEnemyScript()
        {
            if (type == Enum_ItemType.Enemy)
            {
                if (!scriptEnemyAction)
                {
                    scriptEnemyAction = transform.GetComponent<EnemyAction>();
                }
            }
        }

        public void Reset()
        {
            if (type == Enum_ItemType.Enemy)
            {
                EnemyAction scriptEnemy = this.transform.GetComponent<EnemyAction>();
                if (scriptEnemy)
                {
                    scriptEnemy.Reset();
                }
            }
        }

        /// <summary>
        /// Tells the view buffer once and clears the callback, so repeated calls do not notify
        /// twice. The item then goes to the pool at once, but only while its delete state is None;
        /// bosses and HJ_Eye can still stay unless forceDelete is set.
        /// </summary>
        public void AddToBuffer(bool forceDelete)
        {
            if (OnDeleItemInViewBuffer != null)
            {
                OnDeleItemInViewBuffer(this);
                OnDeleItemInViewBuffer = null;
            }

            if (enumDeleteState == Enum_DeleteState.None)
            {
                ItemManager.AddNode2Buff(this, true, forceDelete);


            }

        }

        public void AddToBuffer()
        {
            if (OnDeleItemInViewBuffer != null)
            {
                OnDeleItemInViewBuffer(this);
                OnDeleItemInViewBuffer = null;
            }

            if (enumDeleteState == Enum_DeleteState.None)
            {
                ItemManager.AddNode2Buff(this, true, false);


            }
        }

        /// <summary>
        /// Changes the box of the first child under the "Triggers" child. Does nothing when there
        /// is no such child or the collider is not a BoxCollider.
        /// </summary>
        public void SetCollider(Vector3 pos, Vector3 size)
        {
            Transform tempTransFind = transform.FindChild("Triggers");
            if (!tempTransFind)
            {
                return;
            }
            Transform trans = tempTransFind.GetChild(0);
            if (!trans)
            {
                return;
            }
            BoxCollider boxCollider = trans.collider as BoxCollider;
            if (boxCollider != null)
            {
                boxCollider.center = pos;
                boxCollider.size = size;
            }
        }
        public Enum_ItemRoad GetRoad()
        {
            return itemRoad;
        }

        /// <summary>
        /// Two nodes are equal when their iIndex values match, whatever their other fields.
        /// </summary>
        public override bool Equals(object o)
        {
            ItemNode node = o as ItemNode;
            return (object)node != null && iIndex == node.iIndex;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
