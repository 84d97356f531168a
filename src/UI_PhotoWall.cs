/*
 * Shows a wall of twelve photo slots stored in InventoryManager.photoWall, each placed and rotated
 * at the matching child of photoPositions. Submitting an empty slot opens the photo library so the
 * player can pick a photo; submitting a filled slot opens it full-size. Right-click or the X
 * button opens a menu to remove, swap or download the photo. selectedPhotoBox carries the chosen
 * slot from the list callbacks to ChoosePhoto and the menu actions, which write the list and
 * refill it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_PhotoWall : UI_Panel, IRecordInstance {
    public static UI_PhotoWall instance;
    public ListBehaviourHandler lbh;
    public void RecordInstance() {
        instance = this;
    }

    /// <summary>
    /// Written by SubmitPhoto and AltSubmitPhoto and read later by the callbacks they start.
    /// </summary>
    int selectedPhotoBox;
    /// <summary>
    /// The list is always filled with this many items and ChoosePhoto pads photoWall to it, so
    /// photoPositions needs at least this many children.
    /// </summary>
    public const int numberOfPhotos = 12;
    public Transform photoPositions;
    public void Init() {
        lbh.renderDelegate += RenderPhoto;
        lbh.rightClickDelegate += AltSubmitPhoto;
        lbh.xButtonDelegate += AltSubmitPhoto;
        lbh.submitDelegate += SubmitPhoto;

        FillList();
    }

    private void SubmitPhoto(int index, Transform root) {
        selectedPhotoBox = index;

        // photoWall can be shorter than twelve until ChoosePhoto pads it, so reads go through
        // SafeFetch_List and a null result counts as an empty slot.
        InventoryManager.PhotoLibraryPhoto p = HelperMonkey.SafeFetch_List(index, ManagerSingleton<InventoryManager>.I().photoWall);

        if (p != null && p.IsNull() == false) {
            ManagerSingleton<UIManager>.I().GetPanel<UI_ShowPhoto>().Init_Photo(p);
            return;
        }
        
        // With no photos available, an error tip is shown instead of an empty library.
        if (InventoryManager.PhotoLibraryPhoto.GetAll(false).Count == 0) {
            ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>().Init(UI_ErrorTip.noMorePhotosToAdd.ToString());
            return;
        }

        ManagerSingleton<UIManager>.I().GetPanel<UI_PhotoLibrary>().Init(false, "place");
        // The library's choice comes back through ChoosePhoto and lands in selectedPhotoBox.
        UI_PhotoLibrary.instance.submitAction = ChoosePhoto;
    }

    void ChoosePhoto(InventoryManager.PhotoLibraryPhoto photo) {
        if (ManagerSingleton<InventoryManager>.I().photoWall == null) { ManagerSingleton<InventoryManager>.I().photoWall = new List<InventoryManager.PhotoLibraryPhoto>(); }

        //expand list to fit the correct number of items
        if (ManagerSingleton<InventoryManager>.I().photoWall.Count != numberOfPhotos) {
            // Resizes through an array so the list is exactly twelve long, e.g. a saved list of 5
            // grows so index 11 can be written.
            InventoryManager.PhotoLibraryPhoto[] wall = ManagerSingleton<InventoryManager>.I().photoWall.ToArray();
            wall = HelperMonkey.ResizeArray(wall, numberOfPhotos);
            ManagerSingleton<InventoryManager>.I().photoWall = HelperMonkey.ArrayToList(wall);
        }

        // Writes the slot, redraws the wall, then closes the library.
        ManagerSingleton<InventoryManager>.I().photoWall[selectedPhotoBox] = photo;
        FillList();
        UI_PhotoLibrary.CloseIfInstanced();
    }

    private void RenderPhoto(int index, Transform root) {
        InventoryManager.PhotoLibraryPhoto thisPhoto = HelperMonkey.SafeFetch_List(index, ManagerSingleton<InventoryManager>.I().photoWall);

        bool notEmpty = thisPhoto != null && thisPhoto.IsNull() == false;
        root.Find("empty").gameObject.SetActive(!notEmpty);
        root.Find("notEmpty").gameObject.SetActive(notEmpty);

        if (notEmpty) {
            RawImage ri = root.Find("notEmpty/btn/photo").GetComponent<RawImage>();

            // The thumbnail appears at once and the full image replaces it later.
            ri.texture = thisPhoto.Thumb();

            // Staggers loading in real time: slot 0 waits 0.1 s and slot 11 waits 1.2 s.
            StartCoroutine(LoadThisFullPhoto(thisPhoto, ri, (index + 1) * 0.1f));
        }
        root.transform.position = photoPositions.GetChild(index).position;
        root.transform.rotation = photoPositions.GetChild(index).rotation;
    }
    IEnumerator LoadThisFullPhoto(InventoryManager.PhotoLibraryPhoto photo, RawImage ri, float waitTime) {
        yield return new WaitForSecondsRealtime(waitTime);
        photo.LoadFullImage((tex) => {
            // The image can arrive after the panel is destroyed or has begun closing; in those
            // cases it is dropped.
            if (this != null && ri != null && closing == false) {
                ri.texture = tex;
            }
        });
    }

    void AltSubmitPhoto(int index, Transform root) {
        InventoryManager.PhotoLibraryPhoto thisPhoto = HelperMonkey.SafeFetch_List(index, ManagerSingleton<InventoryManager>.I().photoWall);

        // Empty slots get no context menu.
        if(thisPhoto == null || thisPhoto.IsNull() == true) {
            return;
        }

        selectedPhotoBox = index;

        // Three parallel lists in matching order give each menu entry's action, label and enabled
        // flag.
        List<System.Action> actions = new List<System.Action>();
        List<string> contextText = new List<string>();
        List<bool> enables = new List<bool>();

        actions.Add(RemovePhotoFromWall);
        contextText.Add(UI_ContextMenu.removeBtn.ToString());
        enables.Add(true);

        actions.Add(SwapPhoto);
        contextText.Add(UI_ContextMenu.swapBtn.ToString());
        enables.Add(true);

        actions.Add(DownloadPhoto);
        contextText.Add(UI_ContextMenu.downloadBtn.ToString());
        enables.Add(true);


        ManagerSingleton<UIManager>.I().GetPanel<UI_ContextMenu>().Init(actions, contextText.ToArray(), enables.ToArray());

        UI_ContextMenu.instance.SetTitle(UI_ContextMenu.photoHeader.ToString());
    }

    /// <summary>
    /// A null entry marks the slot as empty for rendering.
    /// </summary>
    void RemovePhotoFromWall() {
        ManagerSingleton<InventoryManager>.I().photoWall[selectedPhotoBox] = null;
        FillList();
    }
    void FillList() {
        lbh.FillList(numberOfPhotos);
    }

    /// <summary>
    /// Opens the library just as for an empty slot; the chosen photo overwrites the selected slot
    /// through ChoosePhoto.
    /// </summary>
    void SwapPhoto() {
        InventoryManager.PhotoLibraryPhoto photo = HelperMonkey.SafeFetch_List(selectedPhotoBox, ManagerSingleton<InventoryManager>.I().photoWall);

        bool notEmpty = photo != null && photo.IsNull() == false;

        if (InventoryManager.PhotoLibraryPhoto.GetAll(false).Count == 0) {
            ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>().Init(UI_ErrorTip.noMorePhotos.ToString());
            return;
        }

        ManagerSingleton<UIManager>.I().GetPanel<UI_PhotoLibrary>().Init(false, "place");
        UI_PhotoLibrary.instance.submitAction = ChoosePhoto;

    }

    void DownloadPhoto() {
        // Indexes the list directly. The slot is filled, since AltSubmitPhoto returns early for
        // empty slots.
        InventoryManager.PhotoLibraryPhoto photo = ManagerSingleton<InventoryManager>.I().photoWall[selectedPhotoBox];


        photo.LoadDownloadableImage((tex) => {
            PhotoBooth.DownloadPhoto(photo.photoUUID, tex);
        });
    }

    private void Update() {
        if (closing || opening) { return; }
        // Cancel closes the wall only when it is the top modal and not animating.
        if (ManagerSingleton<UIManager>.I().highestModal != this) { return; }

        InputController ic;
        Rewired.Player localPlayer;
        InputController.GetInputObjects(out ic, out localPlayer);

        if (ic.CancelBtn(localPlayer)) {
            BeginClose();
        }
    }
}
