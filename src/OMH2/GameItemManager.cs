/*
 * Places pickups in the scene and keeps every non-box item in a dictionary keyed by id, so
 * triggers and other code can find and remove them. CreateItem branches on enum order: weapon
 * types build a Weapon from weapon data, other types load a prefab by file name and wrap it in a
 * GameItem, and boxes become Box objects that are never stored. Negative ids hide the minimap
 * indicator. CreateTestItems runs only in offline mode and places a fixed set of items with
 * negative ids.
 */
using System.Collections.Generic;
using UnityEngine;

namespace OMH2
{
    //道具管理器
    public class GameItemManager
    {
        /// <summary>
        /// Dictionary.Add throws on a duplicate key, so each stored item needs its own id.
        /// </summary>
        private Dictionary<int, GameItem> m_items;
        public GameItemManager()
        {
            m_items = new Dictionary<int, GameItem>();
        }

        //用于测试
        public void CreateTestItems()
        {
            // Outside offline mode it returns without creating anything.
            if (!Util.s_offlineMode)
                return;

            //药品
            CreateItem(Defined.ItemType.Armor, -100, Vector3.zero - Vector3.left * 4.0f, true);

            //Dummy
            CreateItem(Defined.ItemType.Dummy, -400, Vector3.zero - Vector3.left * 10.0f, true);
            // Subtracting Vector3.left moves toward positive x, e.g. * 15 gives (15, 0, 0).
            CreateItem(Defined.ItemType.Dummy, -404, Vector3.zero - Vector3.left * 15.0f, true);

            //功能性道具
            CreateItem(Defined.ItemType.SpeedShoes, -401, Vector3.zero - Vector3.left * 20.0f, true);
            CreateItem(Defined.ItemType.Bandage, -402, Vector3.zero - Vector3.left * 30.0f, true);
            CreateItem(Defined.ItemType.Silencer, -403, Vector3.zero - Vector3.left * 35.0f, true);

            //远程武器
            CreateItem(Defined.ItemType.AutomaticRifle, -200, Vector3.zero + Vector3.left * 4.0f, true);
            CreateItem(Defined.ItemType.Sword, -300, Vector3.zero + Vector3.forward * 4.0f, true);
            CreateItem(Defined.ItemType.Sniper, -500, Vector3.zero + Vector3.left * 10.0f, true);

            //远程武器, 新增加手枪的测试道具
            CreateItem(Defined.ItemType.WoodStick, -600, Vector3.zero + Vector3.forward * 10.0f, true);
            CreateItem(Defined.ItemType.Shotgun, -601, Vector3.zero + Vector3.forward * 20.0f, true);
            CreateItem(Defined.ItemType.Pistol, -602, Vector3.zero + Vector3.forward * 30.0f, true);
            CreateItem(Defined.ItemType.GrenadeLauncher, -604, Vector3.zero + Vector3.forward * 50.0f, true);

            CreateItem(Defined.ItemType.IronStick, -605, Vector3.zero + Vector3.forward * 55.0f, true);
            CreateItem(Defined.ItemType.MicroSubmachineGun, -606, Vector3.zero + Vector3.forward * 60.0f, true);


            //近战武器
            CreateItem(Defined.ItemType.CanJiaoJi, -700, Vector3.zero + Vector3.left * 6.0f, true);
            CreateItem(Defined.ItemType.JinGuBang, -701, Vector3.zero + Vector3.forward * 6.0f, true);
            CreateItem(Defined.ItemType.GuangJian, -702, Vector3.zero + Vector3.left * 12.0f, true);
            CreateItem(Defined.ItemType.RanSeQiang, -703, Vector3.zero + Vector3.forward * 12.0f, true);
            CreateItem(Defined.ItemType.MaoQiang, -705, Vector3.zero + Vector3.forward * 24.0f, true);
            CreateItem(Defined.ItemType.GangTieShouTao, -706, Vector3.zero + Vector3.forward * 32.0f, true);
            CreateItem(Defined.ItemType.HunDouLuo, -707, Vector3.zero + Vector3.forward * 38.0f, true);
            CreateItem(Defined.ItemType.NuNiaoPao, -708, Vector3.zero + Vector3.forward * 44.0f, true);

            //箱子
            CreateItem(Defined.ItemType.Box, -800, Vector3.zero + Vector3.back * 10.0f, true);
            CreateItem(Defined.ItemType.Box, -801, Vector3.zero + Vector3.back * 20.0f, true);
            CreateItem(Defined.ItemType.HealPoint, -802, Vector3.zero + Vector3.back * 30.0f, true);

        }

        //测试本地的物品.
        public void CreateLocalItem()
        {
        }
        public void CreateItem(Defined.ItemType type, int id, Vector3 position, bool isShowOnMinimap = true)
        {
            // Uses the same enum-order test as GameItem.isWeapon.
            if (type >= Defined.ItemType.Weapon)//武器
            {
                var data = DataCenter.Conf().GetWeaponData((int)type);

                Weapon weapon = new Weapon(data, id);
                weapon.type = type;
                weapon.name = data.m_weaponName;
                weapon.GetTransform.position = position;
                // The weapon faces the same way as the camera.
                weapon.GetTransform.forward = GameLogic.Instance.GetCamera().transform.forward;
                // Weapons go under the object root; other items go under the item root.
                weapon.GetTransform.SetParent(BattleBufferManager.s_objectRoot.transform);
                Minimap.Instance.CreateItemIndicate(weapon);
                // A negative id or a false flag hides the weapon's minimap indicator.
                if (id < 0 || !isShowOnMinimap)
                {
                    weapon.minimapIndicate.GetGameObject().SetActive(false);
                }

                // A duplicate id throws here, after the weapon object has already been created.
                m_items.Add(id, weapon);

                // The prefab must carry a GameItemTrigger; this link is how a collision finds its
                // item.
                GameItemTrigger trigger = weapon.GetGameObject.GetComponent<GameItemTrigger>();
                trigger.gameItem = weapon;
            }
            else
            {
                var data = DataCenter.Conf().GetItemData((int)type);

                if (type != Defined.ItemType.Box) // 非箱子
                {
                    GameObject itemObject = GameObject.Instantiate(FileManager.loadBattleItemFroemAB(data.fileName));
                    GameItem gameItem = new GameItem(id);
                    // The chained assignment gives the scene object and the item the same data
                    // name.
                    itemObject.name = gameItem.name = data.name;
                    gameItem.type = type;
                    gameItem.value = data.value;
                    gameItem.duration = data.duration;
                    gameItem.weight = data.weight;
                    gameItem.Initialize(itemObject);
                    gameItem.GetTransform.position = position;
                    gameItem.GetTransform.SetParent(BattleBufferManager.s_itemRoot.transform);
                    Minimap.Instance.CreateItemIndicate(gameItem);

                    // A heal point's value sets both the trigger radius and the light's diameter,
                    // e.g. value 3 gives radius 3 and scale (6, 1, 6); because of the else-if, its
                    // indicator is never hidden.
                    if (type == Defined.ItemType.HealPoint)
                    {
                        var sphereCollider = itemObject.GetComponent<SphereCollider>();
                        sphereCollider.radius = gameItem.value;
                        var light = itemObject.transform.Find("light");
                        light.localScale = new Vector3(gameItem.value * 2, 1, gameItem.value * 2);
                    }
                    else if (id < 0 || !isShowOnMinimap)
                    {
                        gameItem.minimapIndicate.GetGameObject().SetActive(false);
                    }

                    m_items.Add(id, gameItem);

                    GameItemTrigger trigger = gameItem.GetGameObject.GetComponent<GameItemTrigger>();
                    trigger.gameItem = gameItem;
                }
                else // 箱子
                {
                    // Boxes are not added to m_items, so GetItem never returns them; each sits on
                    // the Player layer with 1 hp.
                    Box box = new Box();
                    box.Initialize(GameObject.Instantiate(FileManager.loadBattleItemFroemAB(data.fileName)));
                    box.GetTransform().position = position;
                    box.Layer = GameLayer.Player;
                    box.hp = box.hpMax = 1;
                }
            }
        }

        public GameItem GetItem(int id)
        {
            // Returns null for an unknown id.
            if (m_items.ContainsKey(id))
            {
                return m_items[id];
            }
            return null;
        }

        public void DeleteItem(int id)
        {
            // Only drops the dictionary entry; the scene object is left to GameItem.Dispose, and
            // an unknown id does nothing.
            if (m_items.ContainsKey(id))
            {
                m_items.Remove(id);
            }
        }
    }
}
