/*
 * Serializable save record for one tile. It holds the tile's position and status, whole-number
 * grid coordinates worked out once, per-layer furniture slots, a weed counter and an ooblet job.
 * DetermineAction picks the callback a player interaction runs, in a fixed order of checks, and
 * passes farm and furniture tiles on to their own objects. Tick grows and spreads weeds. The
 * sub-tile methods map a world point to a slot index. Save clears unassigned furniture slots
 * before writing the record.
 */
using System;
using OobSave;
using static PlayerOoblet;
using Stats;
using UnityEngine;

namespace TileStuff
{
    [Serializable]
    public class TileData : SaveableClass
    {
        public TileInteractor tileInWorld;
        public TileStatus status;
        public Vector3 position;

        public bool intPosSet;
        public int pos_x, pos_z;
        /// <summary>
        /// Slots indexed by quadrant plus four times the layer; not serialized, so they are rebuilt
        /// after load.
        /// </summary>
        [NonSerialized] public TileObject_Furniture[] furnitureOnMe;
        /// <summary>
        /// Null until LocalizeStrings runs; CantInteract_Job needs it set.
        /// </summary>
        private static TextObject oobletDoingSomething;
        public static TextObject oobletGrowingHere;
        public static TextObject tillCropConfirmation;
        public static TextObject meltingLabel;
        public static TextObject frozenLabel;
        public static TextObject wiltedLabel;
        public static TextObject recoveringLabel;
        public static TextObject dryLabel;

        public int X()
        {
            // The rounded values are computed once. Position must be final before the first call,
            // because later changes are not picked up while intPosSet is true.
            SetIntPos();
            return pos_x;
        }

        public int Z()
        {
            SetIntPos();
            return pos_z;
        }

        private void SetIntPos()
        {
            if (intPosSet)
            {
                return;
            }

            intPosSet = true;

            pos_x = Mathf.RoundToInt(position.x);
            pos_z = Mathf.RoundToInt(position.z);
        }

        public static void LocalizeStrings()
        {
            oobletDoingSomething = TextObject.Create("UI_Misc/oobletDoingSomething",
                "An ooblet is doing something here!");
            oobletGrowingHere =
                TextObject.QuickObj("There's an ooblet growing here!", "UI_Misc");
            tillCropConfirmation =
                TextObject.QuickObj(
                    "Tilling this land will remove the growing crop here, are you sure you want to do this?", "UI_Misc");
            meltingLabel = TextObject.QuickObj("MELTING", "UI_Misc");
            recoveringLabel = TextObject.QuickObj("RECOVERING", "UI_Misc");
            wiltedLabel = TextObject.QuickObj("WILTED", "UI_Misc");
            frozenLabel = TextObject.QuickObj("FROZEN", "UI_Misc");
            dryLabel = TextObject.QuickObj("DRY", "UI_Misc");
        }

        public static void CantInteract_Job(PlayerInteraction i)
        {
            var dh = DialogueHandler.I();
            dh.JustSpeak_String(NPCName.playersOwnThoughts, oobletDoingSomething.ToString(),
                DialogueHandler.ZoomType.none,
                DialogueHandler.TravelMode.playerStay);
        }

        /// <summary>
        /// -1 means no weeds; from 0 it counts the ticks the tile has been weedy, and above 720 the
        /// tile counts as super weedy.
        /// </summary>
        public int weediness = -1;

        public void DetermineAction(PlayerInteraction i)
        {
            // The first check that matches adds its callback and returns, so order sets priority.
            // A tile with an ooblet job blocks every later action.
            if (i.btnPress == 1 && i.hotbarItem.IsPlaceable())
            {
                i.completeAction += RotateObject;
                return;
            }

            if (OobletJobHandler.TileHasJob(this))
            {
                if (i.btnPress == 0)
                {
                    i.completeAction += CantInteract_Job;
                }

                return;
            }

            if (i.btnPress == 0 && i.hotbarItem.IsPlaceable())
            {
                i.completeAction += TryToPlaceItemHere;
                return;
            }

            if (IsWeedy() && i.btnPress == 0 &&
                SystemToggle.Get().removeWeeds)
            {
                i.completeAction += BecomeNotWeedy;
                // Weed pulling costs harvest energy and waits the planting duration before
                // BecomeNotWeedy runs.
                i.energyCost = JobLibrary.Get().energyCost_harvest;
                i.animationTag = "harvesting";
                i.SetDelay(JobLibrary.Get().plantDuration);
                return;
            }

            if (status == TileStatus.empty && i.btnPress == 0 &&
                i.hotbarItem.ItemNameIs("hoe"))
            {
                FarmData().HoeAction(i);
                return;
            }


            if (status == TileStatus.farm)
            {
                FarmData().DetermineAction(i);
                return;
            }

            if (status == TileStatus.furniture)
            {
                FurnitureData().DetermineAction(i);
                return;
            }
        }

        public float GetProgress()
        {
            if (status == TileStatus.farm)
            {
                return FarmData().GetProgress();
            }

            return 0f;
        }

        public string[] FetchHeaders()
        {
            if (status == TileStatus.farm)
            {
                return FarmData().FetchHeaders();
            }

            return new string[0];
        }

        /// <summary>
        /// Not serialized, so the lookup runs again the first time after a load; furniture data is
        /// never cached.
        /// </summary>
        [NonSerialized] private TileObject_Farm cachedFarmData;

        public TileObject_Farm FarmData()
        {
            if (cachedFarmData != null)
            {
                return cachedFarmData;
            }


            cachedFarmData = TileManager.I().FindOrCreateFarmTile(this);
            return cachedFarmData;
        }

        public TileObject_Furniture FurnitureData()
        {
            return TileManager.I().FindFurnitureData(this);
        }

        public void RefreshInteractor()
        {
            if (tileInWorld == null)
            {
                return;
            }

            tileInWorld.Render();
        }

        public void Tick()
        {
            // Tiles outside farmable scenes never change weeds.
            if (!SceneInfo.IsFarmableScene(scene))
            {
                return;
            }

            // Rolls once every 20 ticks. The chance passed is 0.012, tripled to 0.036 after day 3.
            // BecomeWeedy may still refuse.
            if (ServiceSingleton<GameManager>.I().timeOfDayInTicks % 20 == 0)
            {
                var weedinessChance = 0.012f;
                if (ServiceSingleton<GameManager>.I().day > 3)
                {
                    weedinessChance *= 3;
                }

                if (HelperMonkey.PercentBasedChance(weedinessChance, 100))
                {
                    BecomeWeedy();
                }
            }

            // The counter only grows while the weeds toggle is on.
            if (IsWeedy() && SystemToggle.Get().weedsRocksAndJunk)
            {
                weediness++;
            }

            // Spreading is rolled on the same 20-tick beat with 0.24 as the chance passed, only
            // for a tile already weedy.
            if (ServiceSingleton<GameManager>.I().timeOfDayInTicks % 20 == 0 &&
                IsWeedy() &&
                HelperMonkey.PercentBasedChance(0.024f * 10, 100))
            {
                TileManager.I().SpreadWeediness(scene, position);
            }
        }

        public bool IsWeedy()
        {
            return weediness >= 0;
        }

        public bool IsSuperWeedy()
        {
            return weediness > 720;
        }

        public void BecomeWeedy(bool forceDespiteSystemToggle = false)
        {
            // Furniture tiles never become weedy. The system toggle can be bypassed by the force
            // flag. An already weedy tile keeps its counter.
            if (status == TileStatus.furniture)
            {
                return;
            }

            if (!SystemToggle.Get().weedsRocksAndJunk && !forceDespiteSystemToggle)
            {
                return;
            }

            if (IsWeedy())
            {
                return;
            }

            weediness = 0;
        }

        /// <summary>
        /// Can be called with a null interaction. The effect and drops need the tile's scene to be
        /// the current one; the sound and statistic need an interaction.
        /// </summary>
        public void BecomeNotWeedy(PlayerInteraction i)
        {
            if (IsWeedy())
            {
                weediness = -1;
                RefreshInteractor();
                if (ServiceSingleton<GameManager>.I().WhatSceneAreWeIn() == scene)
                {
                    GameObject.Instantiate(GraphicsLibrary.Get().deWeedFX, position, Quaternion.identity);
                    WorldItemManager.I().WeedGoodies(position, scene);
                }

                if (i != null)
                {
                    ServiceSingleton<AudioManager>.I().PlaySequence(AudioLibrary.Get().harvestWeed);
                    Statistics.I().LogAction(ActionType.tileWeeded, 1);
                }
            }
        }

        private void RotateObject(PlayerInteraction i)
        {
        }

        public void TryToPlaceItemHere(PlayerInteraction i)
        {
            if (!i.hotbarItem.IsPlaceable())
            {
                return;
            }

            if (TileManager.I().CanIPlaceItemHere(this, i.hotbarItem.template as PlaceableItem,
                    WorldItemManager.I().nextPlacedItemRotation))
            {
                TileManager.I().TryToSpawnItemOnTile(this, i.hotbarItem.template as PlaceableItem,
                    WorldItemManager.I().nextPlacedItemRotation);
                i.hotbarItem.ConsumeAmt(1);
            }
        }

        #region Saveable

        public int savedIndex { get; set; }
        public bool isSaved { get; set; }

        /// <summary>
        /// True when the tile has an ooblet job, a non-empty status or weeds.
        /// </summary>
        public bool isImportantInstance
        {
            get
            {
                if (oobletJobOnThisTile != null)
                {
                    return true;
                }


                if (status != TileStatus.empty ||
                    IsWeedy())
                {
                    return true;
                }

                return false;
            }
        }

        public void Save(NewSaveManager saveManager)
        {
            // Slots whose furniture is not assigned are cleared before the record is written.
            if (furnitureOnMe != null)
            {
                for (var k = 0; k < furnitureOnMe.Length; k++)
                {
                    if (furnitureOnMe[k] != null && !furnitureOnMe[k].isAssignedTo)
                    {
                        furnitureOnMe[k] = null;
                    }
                }
            }

            new TileStuffTileData_Save().Save(saveManager, this);
        }

        #endregion

        internal bool OccSubTile(Vector3 subTile, TileObject_Furniture with, PlaceableItem.PlaceableLayer layer)
        {
            var relative = subTile - position;
            var index = RelativeToSubtileIndex(relative, layer);

            // Makes sure there is one slot for each layered tile before the index is used.
            if (furnitureOnMe == null || furnitureOnMe.Length != PlaceableItem.LayeredTiles)
            {
                furnitureOnMe = HelperMonkey.ResizeArray(furnitureOnMe, PlaceableItem.LayeredTiles);
            }


            if (index == -1)
            {
                Debug.LogError("something wrong here");
                return false;
            }

            // Does not set status; only DeOccSubTile changes status, back to empty.
            furnitureOnMe[index] = with;
            return true;
        }

        internal bool DeOccSubTile(Vector3 subTile, PlaceableItem.PlaceableLayer layer)
        {
            var relative = subTile - position;
            var index = RelativeToSubtileIndex(relative, layer);

            if (furnitureOnMe == null || furnitureOnMe.Length != PlaceableItem.LayeredTiles)
            {
                // Unlike OccSubTile, a missing or wrongly sized array is replaced by a fresh,
                // empty one here.
                furnitureOnMe = new TileObject_Furniture[PlaceableItem.LayeredTiles];
            }


            if (index == -1)
            {
                Debug.LogError("something has gone goofy here");
                return false;
            }

            furnitureOnMe[index] = null;
            // The tile goes back to empty only when every slot is null.
            var anyFilled = false;
            for (var k = 0; k < furnitureOnMe.Length; k++)
            {
                if (!TileObject_Furniture.CheckNull(furnitureOnMe[k]))
                {
                    anyFilled = true;
                }
            }

            if (!anyFilled)
            {
                status = TileStatus.empty;
            }

            return true;
        }

        /// <summary>
        /// Sub-tiles sit a quarter unit from the center. Relative (0.25, 0, -0.25) on layer 1 gives
        /// x=1, z=-1, so index 1 + 1*4 = 5. Any offset where x or z times four does not round to ±1
        /// gives -1.
        /// </summary>
        private int RelativeToSubtileIndex(Vector3 relative, PlaceableItem.PlaceableLayer layer)
        {
            var layerIndex = (int)layer;
            if (Mathf.RoundToInt(relative.x * 4f) == 1)
            {
                if (Mathf.RoundToInt(relative.z * 4f) == 1)
                {
                    return 0 + layerIndex * 4;
                }

                if (Mathf.RoundToInt(relative.z * 4f) == -1)
                {
                    return 1 + layerIndex * 4;
                }
            }

            if (Mathf.RoundToInt(relative.x * 4f) == -1)
            {
                if (Mathf.RoundToInt(relative.z * 4f) == 1)
                {
                    return 2 + layerIndex * 4;
                }

                if (Mathf.RoundToInt(relative.z * 4f) == -1)
                {
                    return 3 + layerIndex * 4;
                }
            }


            return -1;
        }

        public bool SubTileIsOcc(Vector3 tile, PlaceableItem.PlaceableLayer layer)
        {
            // With no slot array nothing counts as occupied.
            if (furnitureOnMe == null || furnitureOnMe.Length == 0)
            {
                return false;
            }

            var relative = tile - position;
            var index = RelativeToSubtileIndex(relative, layer);

            if (index == -1)
            {
                Debug.LogError("something wrong");
                return false;
            }

            return !TileObject_Furniture.CheckNull(furnitureOnMe[index]);
        }

        [NonSerialized] public OobletJob oobletJobOnThisTile;
        public SceneTag scene;

        /// <summary>
        /// Clears the link on both sides: the ooblet loses its job and the tile loses its job
        /// reference.
        /// </summary>
        public void CancelOobletJob()
        {
            var job = oobletJobOnThisTile;
            if (job == null)
            {
                return;
            }

            if (job.belongsTo != null)
            {
                job.belongsTo.job = null;
            }

            oobletJobOnThisTile = null;
        }

        public int furniture_wallTile;
    }
}
