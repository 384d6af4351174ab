/*
 * Controls the barn/silo dialog. It shows a left grid of upgrade requirements with have/need
 * amounts, a right grid of stored resources with counts, and capacity labels with a fill bar.
 * CreateDialog reuses an open dialog by swapping its storage model, and otherwise constructs a new
 * one. Instantiate fills both grids and then links the close and upgrade buttons. Pressing upgrade
 * checks every requirement against Level plus its count and offers the not-enough-resources dialog
 * for any shortfall. It then spends all requirements; once every spend reports completion, the
 * Upgrade event reaches the storage's UpgradeBarnStock and the dialogs close.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Common;
using Assets.Entities;
using Assets.NGUIUtils;
using UnityEngine;
using Type = Assets.Arch.Mvc.Type;

//Диалог склада
public class BarnStockMainDialogController : DialogController {
    /// <summary>
    /// Cell prefab shared by both grids; each cell shows either its storage layout or its upgrade
    /// layout.
    /// </summary>
    private GameObject _prefabGridItem;

    // Использование этого флага связано с недоработками в DropAndCollect, который авторы видят в том, что он будет использоваться на Заводе, Полях и МагическойФерме, поэтому его никак нельзя было бы привязать к какому-то конкретному объекту
    // Поэтому просто заблокируем обработку нажатия кнопки Upgrade
    private bool _upgradeStarted;

    /// <summary>
    /// Private, so instances come from CreateDialog, which reuses an open dialog when there is one.
    /// </summary>
    private BarnStockMainDialogController(ResourceStorageDialogItem item) : base(item, Toolbox.Instance.UserInterfacesManagerController) {
        Prefab = Resources.Load<GameObject>("BarnStock_Dialog");
        _prefabGridItem = Resources.Load<GameObject>("BarnStock_GridItem");
        // The upgrade button stays usable until UpgradeCallback sets this flag, and ClearDialog
        // resets it for the next opening.
        _upgradeStarted = false;
    }

    public delegate void UpgradeBarnStockEvent();

    /// <summary>
    /// Raised once per completed upgrade, after every requirement has been spent; LinkEvents
    /// subscribes the storage model's UpgradeBarnStock.
    /// </summary>
    public event UpgradeBarnStockEvent Upgrade;

    public static BarnStockMainDialogController CreateDialog(ResourceStorageDialogItem item) {
        BarnStockMainDialogController result = null;
        // With a dialog already open, its model is pointed at the new storage and that same
        // instance is returned.
        if (Toolbox.Instance.UserInterfacesManager.IsAlreadyOpenSelectedDialog(typeof (BarnStockMainDialogController))) {
            result = Toolbox.Instance.UserInterfacesManager.FindAlreadyOpenDialog(typeof(BarnStockMainDialogController)) as BarnStockMainDialogController;
            (result.Item as ResourceStorageDialogItem).BarnStockItem = item.BarnStockItem;
        } else {
            result = new BarnStockMainDialogController(item);
        }

        return result;
    }
    
    /// <summary>
    /// Указывает связь GameObject с контроллером
    /// </summary>
    public override bool Instantiate() {
        // The grids are filled before LinkEvents, and both steps need the created GameObject, so
        // they run only on success.
        var result = base.Instantiate();
        if (result) {
            FillBarnStock();
            FillUpgradePart();
            LinkEvents();
        }
        return result;
    }
    
    /// <summary>
    /// Доабвляет обработчики событий
    /// </summary>
    public override void LinkEvents() {
        base.LinkEvents();
        var resourceStorageItem = (Item as ResourceStorageDialogItem).BarnStockItem;
        var panel = GameObject.GetComponent<BarnStockDialogPanel>();
        if (panel != null) {
                // Both click handlers are appended to the buttons; UnLinkEvents clears the whole
                // onClick lists.
                panel.CloseButton.onClick.Add(new EventDelegate(delegate()
                {
                    ((DialogItem)Item).Close();
                    Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
                }));
                panel.UpgradeButton.onClick.Add(new EventDelegate(delegate() {
                    // Clicks after spending has started are dropped without a sound.
                    if (!_upgradeStarted) {
                        Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
                        UpgradeBarnStock();
                    }
                }));
        }
        // The handler is bound to the storage model present at link time.
        Upgrade += resourceStorageItem.UpgradeBarnStock;
    }

    /// <summary>
    /// Удаляет обработчики событий
    /// </summary>
    public override void UnLinkEvents() {
        var resourceStorageItem = (Item as ResourceStorageDialogItem).BarnStockItem;
        var panel = GameObject.GetComponent<BarnStockDialogPanel>();
        if (panel != null) {
                panel.CloseButton.onClick.Clear();
                panel.UpgradeButton.onClick.Clear();
        }
        Upgrade -= resourceStorageItem.UpgradeBarnStock;
        base.UnLinkEvents();
    }

    /// <summary>
    /// Обновлет информацию в объекте
    /// </summary>
    public override void Update() {
        // Unity's Object.Destroy removes objects at the end of the frame, so the old cells still
        // exist while the refill below adds new ones; a missing BarnStockDialogPanel throws.
        var panel = GameObject.GetComponent<BarnStockDialogPanel>();
        if (panel != null) {
            //Удаляем элементы. Т.к. в грид писать нельзя нужно сначало скопировать в массив
            var gridElements = new List<GameObject>();
            //Левая часть диалога
            foreach (Transform child in panel.LevelUpGrid.transform) {
                gridElements.Add(child.gameObject);
            }

            //Правая часть диалога
            foreach (Transform child in panel.StorageGrid.transform) {
                gridElements.Add(child.gameObject);
            }
            gridElements.ForEach(child => {
                UnityEngine.Object.Destroy(child); });
        } else {
                throw new Exception("Barn panel script not found!");
        }
        FillUpgradePart();
        FillBarnStock();
    }

    /// <summary>
    /// Удаляет форму
    /// </summary>
    protected override void ClearDialog() {
        // Unlike Update, the grids are emptied with NGUITools.Destroy, and the upgrade flag is
        // reset so a reopened dialog accepts the button again.
        var panel = GameObject.GetComponent<BarnStockDialogPanel>();
        RemoveGridChildren(panel.LevelUpGrid);
        RemoveGridChildren(panel.StorageGrid);
        _upgradeStarted = false;
        base.ClearDialog();
    }

    /// <summary>
    /// Удаляет потомков для Grid
    /// </summary>
    /// <param name="grid">Страница</param>
    private void RemoveGridChildren(UIGrid grid) {
        // The loop ends only because each NGUITools.Destroy call takes the child out of the grid's
        // child list; an empty grid skips the loop.
        while(grid.GetChildList().Count != 0) {
            NGUITools.Destroy(grid.GetChild(0).gameObject);
        }
    }

    /// <summary>
    /// Заполняет диалоговое окно информацией консервации
    /// </summary>
    private void FillBarnStock() {
            var resourceStorageItem = (Item as ResourceStorageDialogItem).BarnStockItem;
            var panel = GameObject.GetComponent<BarnStockDialogPanel>();
            if (panel != null) {
                // The label's key is replaced and the component is switched off and on again so
                // the localized text for the new key is applied.
                var localizeScript = panel.Name.GetComponent<UILocalize>();
                localizeScript.key = resourceStorageItem.ResourceStorageType.Name;
                localizeScript.enabled = false;
                localizeScript.enabled = true;
                panel.RightRoof.SetSprite(resourceStorageItem.ResourceStorageType.RoofSpriteName);
                panel.LeftRoof.SetSprite(resourceStorageItem.ResourceStorageType.RoofSpriteName);

                // The label joins count and capacity with a slash; 120 occupied of 150 gives "120
                // / 150".
                var count = resourceStorageItem.CurrentOccupancy;
                
                // Lists every resource of the types this storage keeps; only those with a positive
                // count get a cell.
                var resources = Toolbox.Instance.PlayerObserverData.ResourceItems.GetAllResourcesOfTypes(resourceStorageItem.ResourceStorageType.TypesToKeep);
                panel.OccupancyProgressBar.value = resourceStorageItem.CurrentOccupationAsFraction;
                panel.OccupancyLabel.text = count + " / " + resourceStorageItem.CurrentLevelCapasity;
                panel.CurrentLevelMaxСapacity.text = resourceStorageItem.CurrentLevelCapasity.ToString();
                panel.NextLevelMaxСapacity.text = resourceStorageItem.NextLevelCapasity.ToString();

                foreach (var resourceItem in resources) {
                        if (resourceItem.Count > 0) {
                        var gridItem = NGUITools.AddChild(panel.StorageGrid.gameObject, _prefabGridItem);

                        var script = gridItem.GetComponent<BarnStockGridItem>();
                        if (script == null) {
                            throw new Exception("Grid script not found!");
                        }
                        //activate the right state
                        script.StorageState.SetActive(true);
                        script.UpgradeState.SetActive(false);

                        //Заполняем
                        script.View.SetSprite(resourceItem.ResourceType.PrefabForUIName);
                        script.Count.text = resourceItem.Count.ToString();

                        var tooltip = gridItem.GetComponentInChildren<TooltipParentObject>();
                        if (tooltip == null) {
                            SystemInformationController.Debug("Manufacture producing cell MUST contains tooltip script, but it doesn't");
                        }
                        tooltip.DataForFilling = resourceItem.ResourceType;
                        // Each cell's tooltip carries its ResourceType, which ShowHideTooltip
                        // receives on show and hide.
                        tooltip.TooltipVisibility += ShowHideTooltip;
                    }
                }
                // repositionNow makes the NGUI grid lay out the newly added cells.
                panel.StorageGrid.repositionNow = true;
            } else {
                SystemInformationController.Debug("Barn panel script not found!");
            }
    }

    /// <summary>
    /// Показывает и скрывает тултип
    /// </summary>
    /// <param name="objectToLinkWith">Объект, к которому подключен тултип</param>
    /// <param name="data">данные для заполнения</param>
    /// <param name="isShow">true - показать тултип, false - нет</param>
    private void ShowHideTooltip(GameObject objectToLinkWith, object data, bool isShow){
        if (isShow){
            var resType = data as ResourceType;
            // The producer's UI icon is passed only when FindPlaceToProduceThis returns a place;
            // otherwise null is passed for the icon.
            Type placeToProduce = resType.FindPlaceToProduceThis();
            var tooltip = new ResourceProducingByTooltipController(
                  new TooltipInputTextData(resType.Name, true),
                new TooltipInputTextData(resType.TooltipDescription, true),
                     placeToProduce != null? placeToProduce.PrefabForUIName : null,
                Toolbox.Instance.UserInterfacesManagerController);
            tooltip.Instantiate();
            tooltip.SetParent(objectToLinkWith);
            tooltip.SetPositionUsingPivotScripts();
        } else{
            Toolbox.Instance.UserInterfacesManager.CloseTooltip();
        }
    }

    /// <summary>
    /// Заполняет диалоговое окно информацией об улучшении
    /// </summary>
    private void FillUpgradePart(){
        var resourceStorageItem = (Item as ResourceStorageDialogItem).BarnStockItem;
        var panel = GameObject.GetComponent<BarnStockDialogPanel>();
        if (panel != null){
            // One cell per upgrade requirement, built whether or not the player already has enough
            // of it.
            foreach (var requirement in resourceStorageItem.ResourceStorageType.ResourcesForUpgrade) {

                //Добавляем новый ресурс
                var gridItem = NGUITools.AddChild(panel.LevelUpGrid.gameObject, _prefabGridItem);

                var script = gridItem.GetComponent<BarnStockGridItem>();
                if (script == null){
                    SystemInformationController.Debug("Grid script not found!");
                }

                //Деактивируем ненужное состояние
                script.StorageState.SetActive(false);
                script.UpgradeState.SetActive(true);
              
                //Заполняем
                var resourceItem = Toolbox.Instance.PlayerObserverData.ResourceItems.Find(requirement.ResourceType);
                // A resource the player has never owned counts as 0.
                var count = resourceItem != null ? resourceItem.Count : 0;
                script.View.SetSprite(requirement.ResourceType.PrefabForUIName);
                // The needed amount grows with level: a requirement count of 2 at Level 3 asks for
                // 5.
                script.TextHaveOrHaveNot.SetValue(count, resourceStorageItem.Level + requirement.Count);

                var tooltip = gridItem.GetComponentInChildren<TooltipParentObject>();
                if (tooltip == null){
                    SystemInformationController.Debug("Barn/Silo upgrade resource cell MUST contains tooltip script, but it doesn't");
                }
                tooltip.DataForFilling = requirement.ResourceType;
                tooltip.TooltipVisibility += ShowHideTooltipUpgradeResource;
            }
            panel.LevelUpGrid.repositionNow = true;
        } else {
            SystemInformationController.Debug("Barn panel script not found!");
        }
    }

    /// <summary>
    /// Улучшает амбар
    /// </summary>
    private void UpgradeBarnStock() {
        var resourceStorageItem = (Item as ResourceStorageDialogItem).BarnStockItem;
        // Every requirement is checked, with no stop at the first miss, so result is the AND of
        // all checks and the shortfall list covers every missing resource.
        var result = true;
        
        var notEnoughResources = new List<Requirement>();
        for (var index = 0; index < resourceStorageItem.ResourceStorageType.ResourcesForUpgrade.Count; index++) {
            var requirement = resourceStorageItem.ResourceStorageType.ResourcesForUpgrade[index];
            var itemLevel = resourceStorageItem.Level + requirement.Count;
            var localResult =
                Toolbox.Instance.RequirementsManager.Has(new Requirement(requirement.ResourceType, itemLevel));
            result &= localResult;

            if (!localResult)
            {
                var resourceItem = Toolbox.Instance.PlayerObserverData.ResourceItems.Find(requirement.ResourceType);
                // The shortfall is needed minus owned: a need of 5 with 2 owned records 3.
                notEnoughResources.Add(new Requirement(requirement.Type, requirement.Element,
                        itemLevel - (resourceItem != null ? resourceItem.Count : 0)));
            }
        }
        if (result)
        {
            UpgradeCallback(resourceStorageItem);
        }
        else
        {
            // With any shortfall, UpgradeCallback is handed to the not-enough-resources dialog in
            // Classic mode instead of being called here.
            Toolbox.Instance.RequirementsManager.ShowDialogNotEnoughResources(notEnoughResources, () =>
            {
                UpgradeCallback(resourceStorageItem);
            }, NotEnoughResourcesDialogItem.NERDialogMode.Classic);
        }
    }
    private void UpgradeCallback(ResourceStorageItem resourceStorageItem)
    {
        // Setting the flag first blocks further presses of the upgrade button while spending runs.
        _upgradeStarted = true;

        // spentCount is shared by all completion callbacks of this call. With three requirements,
        // the first two callbacks return and the third raises Upgrade and closes the dialogs. With
        // an empty requirement list Spend is never called, so nothing in the callback runs.
        var spentCount = 0;
        var requirementsCount = resourceStorageItem.ResourceStorageType.ResourcesForUpgrade.Count;
        for (var index = 0; index < resourceStorageItem.ResourceStorageType.ResourcesForUpgrade.Count; index++)
        {
            var requirement = resourceStorageItem.ResourceStorageType.ResourcesForUpgrade[index];
            // Each Spend asks for Level plus the requirement count, the same amount that
            // UpgradeBarnStock checked.
            Toolbox.Instance.RequirementsManager.Spend(
                new Requirement(requirement.ResourceType, resourceStorageItem.Level + requirement.Count), null,
                () =>
                {
                    if (++spentCount < requirementsCount)
                    {
                        return;
                    }
                    if (Upgrade != null)
                    {
                        Upgrade();
                    }
                    ((DialogItem)Item).Close();
                    Toolbox.Instance.UserInterfacesManager.CloseAllDialogs();
                }, () =>
                {
                    // The last callback given to Spend reruns UpgradeCallback for the same
                    // storage, which issues every Spend again with a fresh counter.
                    UpgradeCallback(resourceStorageItem);
                });
        }
    }

    /// <summary>
    /// Показывает и скрывает тултип
    /// </summary>
    /// <param name="objectToLinkWith">Объект, к которому подключен тултип</param>
    /// <param name="data">данные для заполнения</param>
    /// <param name="isShow">true - показать тултип, false - нет</param>
    private void ShowHideTooltipUpgradeResource(GameObject objectToLinkWith, object data, bool isShow) {
        // Unlike ShowHideTooltip, this tooltip shows only the name and description, without a
        // producer icon.
        if (isShow) {
            var resType = data as ResourceType;
            var tooltip = new SimpleTextTooltipController(
               new TooltipInputTextData(resType.Name, true),
               new TooltipInputTextData(resType.TooltipDescription, true),
               Toolbox.Instance.UserInterfacesManagerController);
            tooltip.Instantiate();
            tooltip.SetParent(objectToLinkWith);
            tooltip.SetPositionUsingPivotScripts();
        } else {
            Toolbox.Instance.UserInterfacesManager.CloseTooltip();
        }
    }
}
