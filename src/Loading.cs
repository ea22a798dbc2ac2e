/*
 * Runs a scene transition. It silences the alert, resets the time scale, fades out the music, and
 * additively loads the scene named by LoadLevel's NextLevel. It then rebuilds the object pools
 * while showing their progress through a Level1Context, and starts the music for that scene. Only
 * Level4 and Level2 are handled; for any other name it goes straight to broadcasting LoadOver and
 * destroying its own GameObject. The static firstLoad flag lasts across scene loads, so the first
 * arrival at Level2 shows no ad.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using EZData;

public class Loading : MonoBehaviour
{

    static bool firstLoad = true;
    public NguiRootContext View;
    public Level1Context Context;
    private float progress;

    void Awake()
    {
        Context = new Level1Context();
        View.SetContext(Context);
    }

    // Use this for initialization
    void Start()
    {

        SetLoadingText();
        StartCoroutine(Load());
    }

    IEnumerator Load()
    {

        MonoSingleton<AudioManager>.inst.Alert(false);
        
        // Restores normal time so that the fade-out below, which advances by frame time, runs.
        Time.timeScale = 1;

        MonoSingleton<AudioManager>.inst.FadeOutMusic();



        if (MonoSingleton<LoadLevel>.inst.NextLevel == "Level4")
        {
            AsyncOperation asyn = Application.LoadLevelAdditiveAsync(MonoSingleton<LoadLevel>.inst.NextLevel);

            // Wait for it to finish.
            while (!asyn.isDone)
            {
                yield return null;
            }

            Context.Progress = 0.5f;

            MonoSingleton<PoolManager>.inst.InitPool();

            while (!MonoSingleton<PoolManager>.inst.HasInit)
            {
                // Pool progress is offset by 0.2 and capped at 0.8, so an InitProgress of 0.3
                // shows as 0.5; the bar does not pass 0.8 until the pools report done, and this
                // overwrites the 0.5 set above.
                Context.Progress = 0.2f + MonoSingleton<PoolManager>.inst.InitProgress;
                Context.Progress = Mathf.Clamp(Context.Progress, 0, 0.8f);
                yield return null;
            }

            yield return new WaitForSeconds(1f);
            yield return null;
            Context.Progress = 1;
            yield return asyn;
            MonoSingleton<AudioManager>.inst.PlayInGame();

        }
        else if (MonoSingleton<LoadLevel>.inst.NextLevel == "Level2")
        {
            AsyncOperation asyn = Application.LoadLevelAdditiveAsync(MonoSingleton<LoadLevel>.inst.NextLevel);

            // Wait for it to finish.
            while (!asyn.isDone)
            {
                yield return null;
            }

            MonoSingleton<PoolManager>.inst.InitPool();

            while (!MonoSingleton<PoolManager>.inst.HasInit)
            {
                Context.Progress = 0.2f + MonoSingleton<PoolManager>.inst.InitProgress;
                Context.Progress = Mathf.Clamp(Context.Progress, 0, 0.8f);
                yield return null;
            }
            Context.Progress = 1;
            yield return new WaitForSeconds(2f);
            yield return asyn;
            MonoSingleton<AudioManager>.inst.PlayMainMenu();
            // The tutorial advances only after the menu scene has loaded, and only while a
            // tutorial is running.
            if (MonoSingleton<TutorialManager>.inst.IsInTurorial)
            {
                MonoSingleton<TutorialManager>.inst.NextStep();
            }

            if (!firstLoad)
            {
                ChartboostShowAds.inst.ShowAds();
            }
            firstLoad = false;

        }

        // Listeners learn that the scene and the pools are ready, and then the loader removes
        // itself.
        Messenger.Broadcast("LoadOver");
        Destroy(this.gameObject);


    }

    void SetLoadingText()
    {
        string txt = "loadingText" + Random.Range(1, 10);
        Context.LoadingText = LanguageManager.inst.GetValue(txt);
    }




}
