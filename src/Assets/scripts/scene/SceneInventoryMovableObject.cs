/*
 * Handles the end of a drag on an inventory box or slot and turns it into a call on
 * SceneInventoryManager, found on MainObject. A drop onto a slot places the item there by
 * replacement. Otherwise, the horizontal drop position decides the outcome. Left of SLOT_AREA_X, a
 * grid item is pushed into slot 1 and a slot item falls back. Further right, a slot item is
 * removed and a grid item returns to its box. The drag state it reads (moved, startPos,
 * startScale, startLocalPos) comes from SceneMovableObject.
 */
using UnityEngine;

using model;
using scene;

/**
 * Manager of scene movable objects.
 */
namespace scene
{
    /// <summary>
    /// Attached by SceneInventoryManager to unlocked grid boxes and to every slot. The transform's
    /// name tells the two apart.
    /// </summary>
    public class SceneInventoryMovableObject : SceneMovableObject
    {
        ////////////////////////// Mouse UP

        public override bool perform(SceneLevelObject sceneObjectEnd, float xRatio, float yRatio)
        {
            // A slot with nothing in it is snapped back to where the drag started. Returning false
            // tells the caller nothing happened.
            if (transform.childCount == 0)
            {
                // Not possible
                transform.localScale = startScale;
                transform.localPosition = startLocalPos;
                SceneUtils.setLayer(gameObject, GameFlow.TOOLBAR_LAYER); // back up to the world
                return false;
            }

            // Slots are named Slot(n) by addSlot. Grid boxes are named PlaceLevelObject<id>.
            bool fromSlot = transform.name.StartsWith("Slot");

            // A drop target with the SLOT_ITEM action is a slot, and its refId is the target slot
            // id.
            if (sceneObjectEnd != null && sceneObjectEnd.action == GameAction.SLOT_ITEM)
            {
                SceneInventoryManager manager = GameObject.Find("MainObject").GetComponent<SceneInventoryManager>();
                if (manager != null)
                {
                    // Slot object (so replace objects)
                    if (fromSlot)
                    {
                        // Obj move from slot to other slot
                        int fromSlotId = 0;
                        int slotId = sceneObjectEnd.refId;

                        // Get LevelObject id
                        SceneLevelObject levelObjectScene = transform.GetComponent<SceneLevelObject>();
                        // The dragged slot's own refId is its slot id. Its LevelObject comes from
                        // the manager's list at index fromSlotId - 1.
                        if (levelObjectScene != null && levelObjectScene.action == GameAction.SLOT_ITEM)
                        {
                            fromSlotId = levelObjectScene.refId;
                        }

                        if (transform.childCount > 0)
                        {
                            manager.addIventoryObject(manager.getInventory().getNewObjects()[fromSlotId - 1], gameObject, true, startPos, true, slotId, fromSlotId);
                            return true;
                        }
                    }
                    else
                    {
                        SceneLevelObject levelObjectScene = transform.GetComponent<SceneLevelObject>();
                        // A grid box dropped on a slot replaces whatever that slot holds, with
                        // fromSlotId 0.
                        manager.addIventoryObject(levelObjectScene.getLevelObject(), gameObject, true, startPos, true, sceneObjectEnd.refId, 0);
                        return true;
                    }
                }
            }

            // Drops anywhere else count only if the object actually moved. A release without
            // movement returns false and does nothing more.
            if (moved)
            {
                // Inventory object
                int fromSlotId = 0;
                SceneLevelObject levelObjectScene = transform.GetComponent<SceneLevelObject>();
                LevelObject levelObjectToAdd = null;
                if (levelObjectScene != null)
                {
                    levelObjectToAdd = levelObjectScene.getLevelObject();
                    if (fromSlot && levelObjectScene.action == GameAction.SLOT_ITEM)
                    {
                        fromSlotId = levelObjectScene.refId;
                    }
                }
                // When the component has no LevelObject, it is read from the first child's second
                // child. This relies on addItemAndBox attaching the label before the model under
                // the root node.
                if (levelObjectToAdd == null)
                {
                    if (transform.childCount > 0)
                    {
                        levelObjectScene = transform.GetChild(0).GetChild(1).GetComponent<SceneLevelObject>();
                        levelObjectToAdd = levelObjectScene.getLevelObject();
                    }
                }

                SceneInventoryManager manager = GameObject.Find("MainObject").GetComponent<SceneInventoryManager>();
                float limitX = SceneInventoryManager.SLOT_AREA_X;
                // A drop left of 0.275 counts as the slot column. A grid item is pushed into slot
                // 1 and existing items shift down. A slot item dropped there just returns to its
                // place.
                if (xRatio < limitX)
                {
                    // Slot
                    if (fromSlot)
                    {
                        // From slot to slot : fall back
                        manager.resetObjectPosition(transform, startPos);
                        GameManager.getGameManager().PlaySound(GameSound.LEVEL_TOOLBAR_ITEM_MOVING_1);
                        return false;
                    }
                    // From inventory
                    manager.addIventoryObject(levelObjectToAdd, gameObject, true, startPos, false, 1, 0);
                }
                else
                {
                    // Not slot
                    if (fromSlot)
                    {
                        // From slot : remove it
                        manager.removeIventoryObjectResetMoving(fromSlotId, startPos);
                        GameManager.getGameManager().PlaySound(GameSound.LEVEL_TOOLBAR_ITEM_MOVING_1);
                    }
                    else
                    {
                        // From inventory : back up
                        manager.resetObjectPosition(transform, startPos);
                        GameManager.getGameManager().PlaySound(GameSound.LEVEL_TOOLBAR_ITEM_MOVING_1);
                    }
                }
            }
            // False is returned for every outcome except a drop directly onto a slot.
            return false;
        }
    }
}
