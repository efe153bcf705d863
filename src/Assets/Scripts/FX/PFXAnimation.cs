/*
 * Pooled animation effect whose animation events drive game logic. Create takes an instance from
 * GPoolManager, stores the pooled root, parent, target slot and an integer value on the
 * PFXAnimation found under it, then activates it. Event handlers later read those fields:
 * OnEvent_1 to OnEvent_3 relay to callbacks that other components place in cbEvents, the bullet
 * handlers spawn projectile effects aimed at blockSlot, and the hit and change handlers act on the
 * slot's item. The one value field is read differently per handler, as an attack kind, a map type
 * or a number passed on to bullets, and OnAnimationDestroy returns the whole pooled root.
 */
using UnityEngine;

public class PFXAnimation : MonoBehaviour {
    /// <summary>
    /// Three callback slots matched by index to OnEvent_1, OnEvent_2 and OnEvent_3; a slot left
    /// null makes its event do nothing.
    /// </summary>
    public System.Action[] cbEvents  = new System.Action[3];
    // 속성
    public string aniTrigger { get; set; }
    public string bullet { get; set; }
    /// <summary>
    /// Root of the pooled object, which can be a parent of this component because Create finds it
    /// with GetComponentInChildren; deleting this root rather than gameObject returns the whole
    /// effect to the pool.
    /// </summary>
    public GameObject goRoot { get; set; }
    public Transform tmParent { get; set; }
    public PBlockSlot blockSlot { get; set; }
    public int value { get; set; }

	//--------------------------------------------------------------------------------------------------------
	public void OnEvent_1()
    {
        if (null != cbEvents[0])
        {
            cbEvents[0]();
        }
    }
	//--------------------------------------------------------------------------------------------------------
	public void OnEvent_2()
    {
        if (null != cbEvents[1])
        {
            cbEvents[1]();
        }
    }
	//--------------------------------------------------------------------------------------------------------
    public void OnEvent_3()
    {
        if (null != cbEvents[2])
        {
            cbEvents[2]();
        }
    }
    //--------------------------------------------------------------------------------------------------------
    public void OnAnimationDestroy()
    {
        if (null != goRoot)
        {
            GSingletonMono<GPoolManager>.Inst.Delete(goRoot);
        }
        
    }
    //--------------------------------------------------------------------------------------------------------
    /// <summary>
    /// 좀비 불렛.
    /// </summary>
    public void OnAnimationZombieBullet()
    {
        // PBulletEx
        if (!string.IsNullOrEmpty(bullet))
        {
            // Create never sets bullet or aniTrigger, so unless a caller assigns them this falls
            // through to the default zombie prefab, and aniTrigger is only passed on the
            // extended-bullet path.
            PFXBulletEx.Create(bullet, tmParent, blockSlot, aniTrigger, value);
        }
        else
        {
            PFXBullet.Create("Prefabs/Fx/Zombie/Zombie-1/Fx-Zombie-1", tmParent, blockSlot, value);
        }
    }
    //--------------------------------------------------------------------------------------------------------
    /// <summary>
    /// 유니콘 불렛.
    /// </summary>
    public void OnAnimationUnicornBullet()
    {
        PFXBullet.Create("Prefabs/Fx/Block/Unicorn/Fx-Unicorn-1", tmParent, blockSlot, value);
    }
    //--------------------------------------------------------------------------------------------------------
    /// <summary>
    /// 유니콘 불렛-로켓
    /// </summary>
    public void OnAnimationUnicornBulletSpecial()
    {
        PFXBullet.Create("Prefabs/Fx/Block/Unicorn_Bomb_Rocket/Fx-Unicorn_Bomb_Rocket-1", tmParent, blockSlot, value);
    }
    //--------------------------------------------------------------------------------------------------------
    /// <summary>
    /// 좀비 fx 
    /// </summary>
    public void OnAnimationZombieHit()
    {
        // The slot's wait counter is lowered before the item check, so it drops once per hit even
        // when the slot no longer holds an item.
        blockSlot.wait--;
        //--------------------------------------------------
        if (null == blockSlot.item)
            return;
        //--------------------------------------------------
        switch ((PBlockItem.E_ATTACK)value)
        {
            // Here value is read as an attack kind; Ice and Change are absorbed by an active
            // shield, which is used up and shown breaking with a physics effect that deletes
            // itself after 2 seconds, leaving the item unchanged.
            case PBlockItem.E_ATTACK.Ice:
                if (blockSlot.shield)
                {
                    blockSlot.shield = false;
                    PFXRigidbody.Create("Prefabs/Fx/Obstacles/Fx Obstacle Shield", blockSlot.tmCache, 2);
                }
                else
                {
                    // Without a shield the item becomes ICE with a sound, while Change instead
                    // passes the item to PBlockChangeProgress.
                    GSingletonMono<PBlockManager>.Inst.ChangeItem(blockSlot.item, PMapData.E_TYPE.ICE);
                    GSingletonMono<GSoundManager>.Inst.Add("Sounds/Obstacle (Ice Making)");
                }
                break;
            case PBlockItem.E_ATTACK.Change:
                if (blockSlot.shield)
                {
                    blockSlot.shield = false;
                    PFXRigidbody.Create("Prefabs/Fx/Obstacles/Fx Obstacle Shield", blockSlot.tmCache, 2);
                }
                else
                {
                    PBlockChangeProgress.Create(blockSlot.item);

                }
                break;
            case PBlockItem.E_ATTACK.Heal:
                // Heals half the missing HP rounded up, ignoring the shield: maxHP 10 and hp 3
                // give ceil(3.5) = 4, so hp becomes 7; at full HP it adds 0.
                blockSlot.item.hp += Mathf.CeilToInt((blockSlot.item.maxHP - blockSlot.item.hp) * 0.5f);
                PFXAnimation.Create("Prefabs/Fx/Zombie/Zombie-3/Fx-ZombieBullet (HP) Healing", blockSlot.tmCache, null, 0);
                break;
        }
    }
    //--------------------------------------------------------------------------------------------------------
    /// <summary>
    /// 유니콘 fx 아이템 삭제
    /// </summary>
    public void OnAnimationUnicornDeleteBlock()
    {
        // The counter is lowered and a matching effect is spawned at the slot before the item is
        // deleted.
        blockSlot.wait--;
        PFXAnimation.Create("Prefabs/Fx/Block/Fx-PetMatching", blockSlot.tmCache, null, 0);
        blockSlot.DeleteItem();
    }
    //--------------------------------------------------------------------------------------------------------
    /// <summary>
    /// 유니콘 fx 아이템 변경
    /// </summary>
    public void OnAnimationUnicornChangeBlock()
    {
        // Same counter rule as the zombie hit, decremented before the null check; value is then
        // read as the target map type.
        blockSlot.wait--;
        //--------------------------------------------------
        if (null == blockSlot.item)
            return;
        //--------------------------------------------------
        PMapData.E_TYPE type = (PMapData.E_TYPE)value;
        //--------------------------------------------------
        if (null != blockSlot.item)
        {
            // 좀비로 변경하는 경우.
            if (type == PMapData.E_TYPE.ZOMBIE1 ||
                type == PMapData.E_TYPE.ZOMBIE2 ||
                type == PMapData.E_TYPE.ZOMBIE3)
            {
                // 앞에서 OnAnimationDestroy()에서 생성하는 오브젝트도 이미 파괴 되므로 갱신만 한다.
                blockSlot.item.Reset();
                // 대신 삭제는 해야 한다.
                GSingletonMono<GPoolManager>.Inst.Delete(blockSlot.item.gameObject);
                // Block Item을 다시 만든다. 주의! null == block 일수 있다.
                PBlockItem.Create(blockSlot, type, Vector3.zero);
            }
            else // 나머지는 바꾸기만 한다.
            {
                // Non-zombie types are changed in place and keep the item's current value.
                GSingletonMono<PBlockManager>.Inst.ChangeItem(blockSlot.item, type, blockSlot.item.value);
            }
        }
    }
	//--------------------------------------------------------------------------------------------------------
    public static PFXAnimation Create(string strPrefab, Transform tmParent, PBlockSlot slot, int value)
    {
        // When the pool yields no object, null is returned and nothing else happens.
        GameObject goFx = GSingletonMono<GPoolManager>.Inst.Add(strPrefab, tmParent);
        if (null == goFx)
            return null;
        //--------------------------------------------------
        PFXAnimation fx = goFx.GetComponentInChildren<PFXAnimation>();
        //--------------------------------------------------
        if (null != fx)
        {
            // These fields are filled only when a PFXAnimation was found; otherwise the object is
            // still activated below and null is returned.
            fx.goRoot = goFx;
            fx.tmParent = tmParent;
            fx.blockSlot = slot;
            fx.value = value;
        }
        //--------------------------------------------------
        goFx.SetActive(true);
        //--------------------------------------------------
        return fx;
    }
}
