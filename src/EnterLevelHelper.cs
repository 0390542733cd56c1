using System.Collections.Generic;

using UnityEngine;
using UI.Popup;

/// <summary>
/// Collection of methods that start a level.
/// </summary>
public static class EnterLevelHelper
{
    /// <summary>
    /// Goes to the max level.
    /// </summary>
    public static void GoToMaxLevel()
    {
        // Turns the stored max level (a long) into an int and its type into a LevelType.
        GoToLevel((int)GlobalState.User.maxLevel, (LevelType)GlobalState.User.maxLevelType);
    }

    /// <summary>
    /// Go to the max level as currently defined by level count. Opens the level.
    /// </summary>
    public static void GoToMaxLevelInFront()
    {
        int maxLevel = (int)GlobalState.User.maxLevel;
        // Builds the same asset name as the two-argument overload, but puts the popup at the front
        // of the queue.
        GoToLevel(maxLevel, (LevelType)GlobalState.User.maxLevelType, "Level_" + maxLevel, true);
    }

    /// <summary>
    /// Go to a level and bring up the pre level UI for the level sending the corectly loaded level
    /// text asset to the UI and having it go to the correct next scene.
    /// </summary>
    /// <param name="levelNumber">Number of the level to load.</param>
    /// <param name="levelType">Level type to determine what assets and scenes to use.</param>
    public static void GoToLevel(int levelNumber, LevelType levelType)
    {
        GoToLevel(levelNumber, levelType, "Level_" + levelNumber);
    }

    /// <summary>
    /// Go to a level and bring up the pre level UI for the level sending the corectly loaded level
    /// text asset to the UI and having it go to the correct next scene.
    /// </summary>
    /// <param name="levelNumber">Number of the level to load.</param>
    /// <param name="levelType">Level type to determine what assets and scenes to use.</param>
    /// <param name="assetName">Generally 'Level_[number as string]', allows mechanism to overload any level asset</param>
    /// <param name="inFront">Sets the level popup to show in front immediately.</param>
    public static void GoToLevel(int levelNumber, LevelType levelType, string assetName, bool inFront = false)
    {
        // With no hearts left nothing is loaded, and the out-of-hearts popup is queued instead.
        if (GlobalState.User.purchasables.hearts.quantity > 0)
        {
            // LoadAsset is assumed to give back a non-null asset: SetSceneDataForLevel checks for
            // null, but levelTextAsset.text just below does not.
            var levelTextAsset = GlobalState.AssetService.LoadAsset<TextAsset>(assetName);

            // Scene data is set before the popup is queued, so the next scene is ready before the
            // popup can send the player there.
            SetSceneDataForLevel(levelNumber, levelType, levelTextAsset);

            var json = Model.LevelData.FromJSON(levelNumber, levelTextAsset.text);

            PreLevelPopupConfig preLevelPopupConfig = new PreLevelPopupConfig()
            {
                Type = PreLevelPopup.GetPopupTypeForLevelType(levelType),
                level = levelNumber,
                nextScene = PreLevelPopup.GetSceneForLevelType(levelType),
                stars = GlobalState.User.levels[levelNumber].stars,
                closeActions = new List<System.Action> { GlobalState.SceneService.Reset },
                isHardLevel = json.IsHardLevel
            };
            
            if(inFront)
            {
                GlobalState.PopupService.EnqueueInFront(preLevelPopupConfig);
            }
            else
            {
                // Unlike EnqueueInFront, this skips queuing if an equal popup is already waiting.
                GlobalState.PopupService.EnqueueIfNotExist(preLevelPopupConfig);
            }
            LogHelper.LogCurrentLevel(levelNumber, json.GUID);
        }
        else
        {
            PopupHelper.Enqueue(PopupType.OutOfHearts);
        }
    }

    /// <summary>
    /// Set global scene data in prep for scene change.
    /// </summary>
    /// <param name="level">Level number for scene.</param>
    /// <param name="levelType">Type of level in case logic is needed to determine return scene.</param>
    /// <param name="levelData">Text asset that is to be sent to the next scene.</param>
    private static void SetSceneDataForLevel(int level, LevelType levelType, TextAsset levelData)
    {
        Service.SceneService ss = GlobalState.SceneService;

        // A null asset leaves the earlier NextLevelData in place; the other fields are always
        // overwritten.
        if (levelData != null)
        {
            ss.NextLevelData = levelData.text;
        }

        ss.NextLevelType = levelType;
        ss.LevelNumber = level;
        // Every level entered this way returns to the map scene, whatever its type.
        ss.ReturnScene = "Scenes/Map";
        ss.MapLevel = level;
    }
}
