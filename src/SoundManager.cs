/*
 * Plays background music, voice lines and sound effects through AudioSources and clips assigned in
 * the Unity Inspector. Each public play method first reads one switch on the shared GlobalManager
 * instance (isBGM, isVoice or isEffectSound) and returns silently when that switch is off. Voice
 * methods choose clips from the user's voidceNum: SelectModel.Woman and Lovely pick female clips,
 * while Man and Deep pick male ones, and betting and result voices keep a separate clip set for
 * each of the four models. A play call sets a clip on its source, sets looping (on only for music)
 * and calls Play, so a new sound on a shared source replaces the one before it. Update also maps
 * number keys 1 to 4 onto the test clip slots.
 */
using UnityEngine;
using System;

public class SoundManager : cSingleton<SoundManager> {

    // ===============================================================================//
    // Audio Source Component
    // ===============================================================================//

    public AudioSource BgmSoundSource;
    public AudioSource Effect1SoundSource;
    /// <summary>
    /// Test sources paired with testClip by index in SoundPlay; both arrays need at least four
    /// entries to cover the keys Update watches.
    /// </summary>
    public AudioSource[] testAudioSource;



    // ===============================================================================//
    // Audio Clip
    // ===============================================================================//

    public AudioClip BGMLogin;
    public AudioClip BGMJangSa;
    public AudioClip BGMLobby;
    public AudioClip BGMInGame;


    public AudioClip[] testClip;

    /// <summary>
    /// volume50 is halved again for music, giving 0.25, while volume100 (1.0) is used for result
    /// and betting voices.
    /// </summary>
    private const float volume50 = 0.5f;
    private const float volume100 = 1f;


    // ===============================================================================//

    public AudioSource ResultVoice;

    /// <summary>
    /// Result voice clips, one array per voice model, indexed by the num passed to
    /// ResultVoiceSound; a null slot makes that call log a message and play nothing.
    /// </summary>
    public AudioClip[] DeepMan;
    public AudioClip[] NormalMan;
    public AudioClip[] CuteGirl;
    public AudioClip[] NormalGirl;

    // ===============================================================================//

    public AudioSource BettingVoice;

    /// <summary>
    /// Header labels a group of fields in the Unity Inspector; each group holds one clip per spoken
    /// BettingAction, and BettingSound reads them by action and voice model.
    /// </summary>
    [Header("Deep_Man_Betting")]
    public AudioClip Deep_Half;
    public AudioClip Deep_Call;
    public AudioClip Deep_Ping;
    public AudioClip Deep_Double;
    public AudioClip Deep_die;
    public AudioClip Deep_check;


    [Header("Normal_Man_Betting")]
    public AudioClip Nm_Half;
    public AudioClip Nm_Call;
    public AudioClip Nmp_Ping;
    public AudioClip Nm_Double;
    public AudioClip Nm_die;
    public AudioClip Nm_check;

    [Header("Cute_Girl_Betting")]
    public AudioClip Cute_Half;
    public AudioClip Cute_Call;
    public AudioClip Cute_Ping;
    public AudioClip Cute_Double;
    public AudioClip Cute_die;
    public AudioClip Cute_check;

    [Header("Normal_Girl_Betting")]
    public AudioClip Nw_Half;
    public AudioClip Nw_Call;
    public AudioClip Nw_Ping;
    public AudioClip Nw_Double;
    public AudioClip Nw_die;
    public AudioClip Nw_check;

    // ===============================================================================//

    [Header("Common")]
    public AudioClip Distribute;
    public AudioClip Billeffect;
    public AudioClip homeEffect;
    public AudioClip MoenyEffect;
    public AudioClip MoenyEffect2;
    public AudioClip ButtonEffect;
    public AudioClip VictoryEffect;
    public AudioClip loseeffect;

    public AudioClip timerEffect;
    /// <summary>
    /// Only the Length of this array is read, as the bound in OnTimerNumber; the countdown clips
    /// that actually play come from w_timer or m_timer.
    /// </summary>
    public AudioClip[] timerNumberEffect;

    /// <summary>
    /// DistributePlay, Billeffectpaly, homeeffectpaly, Moneyeffectpaly and MoneyTakePlay all share
    /// this source, so starting one replaces whichever of them is still playing.
    /// </summary>
    public AudioSource EffectSource;
    /// <summary>
    /// Button clicks get their own source, so a click never cuts off a card, bet or money effect.
    /// </summary>
    public AudioSource ButtonSource;
    /// <summary>
    /// Victory and lose clips share this source, so only one result sound plays at a time.
    /// </summary>
    public AudioSource FinishSource;

    /// <summary>
    /// The ticking timer and the spoken countdown use separate sources, so both can sound at once.
    /// </summary>
    public AudioSource EffectTimer;
    public AudioSource EffectTimerNumber;

    public AudioSource EmotionSource;

    /// <summary>
    /// Female emotion clips, one for each eEmotion case in EmotionPlay; w_timer holds the female
    /// countdown numbers read by OnTimerNumber.
    /// </summary>
    public AudioClip w_hello;
    public AudioClip w_hurry;
    public AudioClip w_huk;
    public AudioClip w_thx;
    public AudioClip w_congna;
    public AudioClip w_angry;
    public AudioClip w_sorry;
    public AudioClip w_nice;
    public AudioClip w_lucky;
    public AudioClip w_meetAgain;
    public AudioClip w_ohMyGod;
    public AudioClip w_itsOkay;
    public AudioClip[] w_timer;

    /// <summary>
    /// Male counterparts of the w_ clips, used by EmotionPlay and OnTimerNumber for any voice model
    /// that is not Woman or Lovely.
    /// </summary>
    public AudioClip m_hello;
    public AudioClip m_hurry;
    public AudioClip m_huk;
    public AudioClip m_thx;
    public AudioClip m_congna;
    public AudioClip m_angry;
    public AudioClip m_sorry;
    public AudioClip m_nice;
    public AudioClip m_lucky;
    public AudioClip m_meetAgain;
    public AudioClip m_ohMyGod;
    public AudioClip m_itsOkay;
    public AudioClip[] m_timer;

    /// <summary>
    /// Plays the emotion's clip once, picking the w_ or m_ version from the user's voice model;
    /// EmotionSource plays nothing when voice is turned off.
    /// </summary>
    public void EmotionPlay(eEmotion emotion)
    {
        if (cSingleton<GlobalManager>.instance.isVoice == false)
            return;

        bool isFemaleVoice = false;
        // Any voice number other than Woman or Lovely, including Man and Deep, falls through to
        // the male clips.
        if (cSingleton<GlobalManager>.instance.user.voidceNum == (int)SelectModel.Woman || cSingleton<GlobalManager>.instance.user.voidceNum == (int)SelectModel.Lovely)
            isFemaleVoice = true;

        switch (emotion)
        {
            case eEmotion.HELLO: // 인사
                {
                    if (isFemaleVoice)
                        EmotionSource.clip = w_hello;
                    else
                        EmotionSource.clip = m_hello;
                }
                break;
            case eEmotion.HURRY: //빠르게
                {
                    if (isFemaleVoice)
                        EmotionSource.clip = w_hurry;
                    else
                        EmotionSource.clip = m_hurry;
                }
                break;
            case eEmotion.HUK: //흑
                {
                    if (isFemaleVoice)
                        EmotionSource.clip = w_huk;
                    else
                        EmotionSource.clip = m_huk;
                }
                break;
            case eEmotion.THANKS: //땡스
                {
                    if (isFemaleVoice)
                        EmotionSource.clip = w_thx;
                    else
                        EmotionSource.clip = m_thx;
                }
                break;
            case eEmotion.CONGNA: //공나!
                {
                    if (isFemaleVoice)
                        EmotionSource.clip = w_congna;
                    else
                        EmotionSource.clip = m_congna;
                }
                break;
            case eEmotion.ANGRY: // 화남
                {
                    if (isFemaleVoice)
                        EmotionSource.clip = w_angry;
                    else
                        EmotionSource.clip = m_angry;
                }
                break;
            case eEmotion.SORRY: //미안
                {
                    if (isFemaleVoice)
                        EmotionSource.clip = w_sorry;
                    else
                        EmotionSource.clip = m_sorry;
                }
                break;
            case eEmotion.NICE: //나이스
                {
                    if (isFemaleVoice)
                        EmotionSource.clip = w_nice;
                    else
                        EmotionSource.clip = m_nice;
                }
                break;
            case eEmotion.LUCKY: //럭키
                {
                    if (isFemaleVoice)
                        EmotionSource.clip = w_lucky;
                    else
                        EmotionSource.clip = m_lucky;
                }
                break;
            case eEmotion.MEET_AGAIN: //또 만나요
                {
                    if (isFemaleVoice)
                        EmotionSource.clip = w_meetAgain;
                    else
                        EmotionSource.clip = m_meetAgain;
                }
                break;
            case eEmotion.OH_MY_GOD: //오 마이 갓
                {
                    if (isFemaleVoice)
                        EmotionSource.clip = w_ohMyGod;
                    else
                        EmotionSource.clip = m_ohMyGod;
                }
                break;
            case eEmotion.ITS_OKAY: //괜찮아
                {
                    if (isFemaleVoice)
                        EmotionSource.clip = w_itsOkay;
                    else
                        EmotionSource.clip = m_itsOkay;
                }
                break;
            
        }

        // A clip field left empty in the Inspector gives null here, and the call then ends without
        // sound.
        if (EmotionSource.clip == null)
            return;
        EmotionSource.loop = false;
        EmotionSource.Play();
    }


    /// <summary>
    /// 타이머 
    /// </summary>
    public void OnTimerEffect()
    {
        if (cSingleton<GlobalManager>.instance.isEffectSound == false)
            return;

        // The clip is assigned before the null check, so an unassigned timerEffect also clears the
        // clip the source held before.
        EffectTimer.clip = timerEffect;
        EffectTimer.loop = false;

        if (EffectTimer.clip == null)
            return;

        EffectTimer.Play();
    }

    /// <summary>
    /// 타이머
    /// </summary>
    public void StopTimerEffect()
    {
        if (cSingleton<GlobalManager>.instance.isEffectSound == false)
            return;

        // Comparing against timerEffect means the source is stopped only while it still holds the
        // timer clip.
        if (EffectTimer.clip == timerEffect)
            EffectTimer.Stop();
    }

    /// <summary>
    /// 카운트
    /// </summary>
    public void OnTimerNumber(int number)
    {
        if (cSingleton<GlobalManager>.instance.isEffectSound == false)
            return;

        // Turns the count into an array index by subtracting one: a call with 3 reads element 2 of
        // w_timer or m_timer.
        number--;

        // The index has to be below timerNumberEffect.Length before anything plays; with four
        // entries, calls with 1 to 4 pass and a call with 5 does nothing.
        if (timerNumberEffect.Length > number)
        {
            // Woman and Lovely read w_timer and Man and Deep read m_timer; any other voice number
            // leaves the clip the source already held.
            if (cSingleton<GlobalManager>.instance.user.voidceNum == (int)SelectModel.Woman || cSingleton<GlobalManager>.instance.user.voidceNum == (int)SelectModel.Lovely)
            {
                EffectTimerNumber.clip = w_timer[number];
            }else if (cSingleton<GlobalManager>.instance.user.voidceNum == (int)SelectModel.Man || cSingleton<GlobalManager>.instance.user.voidceNum == (int)SelectModel.Deep)
            {
                EffectTimerNumber.clip = m_timer[number];
            }

            EffectTimerNumber.loop = false;

            // Playing only with a clip in place keeps an empty timer slot silent.
            if (EffectTimerNumber.clip != null)
            {
                EffectTimerNumber.Play();
            }
           
        }
        
    }


    /// <summary>
    /// 카드 분배 이펙트
    /// </summary>
    public void DistributePlay()
    {
        if (cSingleton<GlobalManager>.instance.isEffectSound == false)
            return;

        EffectSource.clip = Distribute;
        EffectSource.loop = false;
        EffectSource.Play();
    }

    /// <summary>
    ///  베팅 이펙트
    /// </summary>
    public void Billeffectpaly()
    {
        if (cSingleton<GlobalManager>.instance.isEffectSound == false)
            return;

        EffectSource.clip = Billeffect;
        EffectSource.loop = false;
        EffectSource.Play();
    }

    /// <summary>
    /// 홈 이팩트
    /// </summary>
    public void homeeffectpaly()
    {
        if (cSingleton<GlobalManager>.instance.isEffectSound == false)
            return;

        EffectSource.clip = homeEffect;
        EffectSource.loop = false;
        EffectSource.Play();
    }

    /// <summary>
    /// 돈 이팩트
    /// </summary>
    public void Moneyeffectpaly()
    {
        if (cSingleton<GlobalManager>.instance.isEffectSound == false)
            return;

        EffectSource.clip = MoenyEffect;
        EffectSource.loop = false;
        EffectSource.Play();
    }

    /// <summary>
    /// 돈 가져가는 이펙트
    /// </summary>
    public void MoneyTakePlay()
    {
        if (cSingleton<GlobalManager>.instance.isEffectSound == false)
            return;

        // Uses the second money clip on the same EffectSource as Moneyeffectpaly, so the take
        // sound and the money sound interrupt each other.
        EffectSource.clip = MoenyEffect2;
        EffectSource.loop = false;
        EffectSource.Play();
    }

    /// <summary>
    /// 버튼 이펙트
    /// </summary>
    public void Buttoneffectpaly()
    {
        if (cSingleton<GlobalManager>.instance.isEffectSound == false)
            return;

        ButtonSource.clip = ButtonEffect;
        ButtonSource.loop = false;
        ButtonSource.Play();
    }

    /// <summary>
    /// 승리 이펙트
    /// </summary>
    public void Victoryeffectpaly()
    {
        if (cSingleton<GlobalManager>.instance.isEffectSound == false)
            return;

        FinishSource.clip = VictoryEffect;
        FinishSource.loop = false;
        FinishSource.Play();
    }

    /// <summary>
    /// 패배 이펙트
    /// </summary>
    public void Loseeffectpaly()
    {
        if (cSingleton<GlobalManager>.instance.isEffectSound == false)
            return;

        FinishSource.clip = loseeffect;
        FinishSource.loop = false;
        FinishSource.Play();
    }

    #region Background Play Func

    /// <summary>
    /// 로그인 BGM 
    /// </summary>
    public void LoginBGMPlay()
    {
        // When BGM is off this returns without touching music that is already playing; only
        // BgmStop stops it.
        if (cSingleton<GlobalManager>.instance.isBGM == false)
            return;

        // The clip is reassigned only when it differs, but Play below is still called, and Unity
        // restarts a source from its beginning on each Play, so calling this twice restarts the
        // track.
        if (BgmSoundSource.clip != BGMLogin)
            BgmSoundSource.clip = BGMLogin;

        // 0.5 halved gives 0.25, the music level shared by all three BGM methods.
        BgmSoundSource.volume = volume50 / 2;
        // Looping keeps the track repeating until BgmStop runs or another BGM method swaps the
        // clip.
        BgmSoundSource.loop = true;
        BgmSoundSource.Play();
    }

    /// <summary>
    /// 로비 BGM 플레이
    /// </summary>
    public void LobbyBGMPlay()
    {
        if (cSingleton<GlobalManager>.instance.isBGM == false)
            return;

        // Same steps as LoginBGMPlay; all music shares BgmSoundSource, so this replaces whichever
        // track was playing.
        if (BgmSoundSource.clip != BGMLobby)
            BgmSoundSource.clip = BGMLobby;

        BgmSoundSource.volume = volume50 / 2;
        BgmSoundSource.loop = true;
        BgmSoundSource.Play();
    }

    /// <summary>
    /// 인 게임 BGM 플레이
    /// </summary>
    public void InGameBGMPlay()
    {
        if (cSingleton<GlobalManager>.instance.isBGM == false)
            return;

        // Same steps as the other BGM methods, swapping the in-game track onto the shared music
        // source.
        if (BgmSoundSource.clip != BGMInGame)
            BgmSoundSource.clip = BGMInGame;

        BgmSoundSource.volume = volume50 / 2;
        BgmSoundSource.loop = true;
        BgmSoundSource.Play();
    }
    #endregion

    /// <summary>
    /// BGM Sound Stop
    /// </summary>
    public void BgmStop()
    {
        // BgmStop does not check isBGM, so music can still be stopped after the setting has been
        // turned off.
        BgmSoundSource.loop = false;
        BgmSoundSource.Stop();
    }

    /// <summary>
    /// 결과 시 목소리
    /// </summary>
    /// <param name="num"></param>
    public void ResultVoiceSound(int num)
    {
        if (cSingleton<GlobalManager>.instance.isVoice == false)
            return;

        // num selects the clip inside the array for the user's voice model; for example Lovely
        // with num 2 plays CuteGirl[2], so num must be within that array's length.
        switch (cSingleton<GlobalManager>.instance.user.voidceNum)
        {
            case (int)SelectModel.Woman: // 여자
                // A null slot logs and returns before Play, so the clip from an earlier result is
                // not replayed.
                if(NormalGirl[num] != null)
                {
                    ResultVoice.clip = NormalGirl[num];
                    Debug.Log("NormalGirl num : "+num);
                }
                else
                {
                    Debug.Log("NormalGirl num : Null");
                    return;
                }

                break;

            case (int)SelectModel.Lovely: // 넌귀여
                if (CuteGirl[num] != null)
                {
                    ResultVoice.clip = CuteGirl[num];
                    Debug.Log("CuteGirl num : " + num);
                }
                else
                {
                    Debug.Log("CuteGirl num : Null");
                    return;
                }
                break;
            case (int)SelectModel.Man: // 남자
                if (NormalMan[num] != null)
                {
                    ResultVoice.clip = NormalMan[num];
                    Debug.Log("NormalMan num : " + num);
                }
                else
                {
                    Debug.Log("NormalMan num : Null");
                    return;
                }
                break;
            case (int)SelectModel.Deep: // 쩍
                if (DeepMan[num] != null)
                {
                    ResultVoice.clip = DeepMan[num];
                    Debug.Log("DeepMan num : " + num);
                }
                else
                {
                    Debug.Log("DeepMan num : Null");
                    return;
                }
                break;
        }

        // A voice number outside the four models matches no case and reaches this point with the
        // clip the source already held.
        ResultVoice.loop = false;
        // Result voices always play at volume100, 1.0.
        ResultVoice.volume = volume100;
        ResultVoice.Play();
    }

    /// <summary>
    /// 배팅시 목소리
    /// </summary>
    /// <param name="action"></param>
    public void BettingSound(BettingAction action)
    {
        if (cSingleton<GlobalManager>.instance.isVoice == false)
            return;

        // Two levels of choice: the action picks the clip family and the voice model picks the
        // speaker; for example CALL with Deep plays Deep_Call.
        int voiceNum = cSingleton<GlobalManager>.instance.user.voidceNum;
        switch (action)
        {
            case BettingAction.HALF:
                switch (voiceNum)
                {
                    case (int)SelectModel.Woman: // 여자
                        BettingVoice.clip = Nw_Half;
                        break;
                    case (int)SelectModel.Lovely: // 넌귀여
                        BettingVoice.clip = Cute_Half;

                        break;
                    case (int)SelectModel.Man: // 남자
                        BettingVoice.clip = Nm_Half;
                        break;
                    case (int)SelectModel.Deep: // 쩍
                        BettingVoice.clip = Deep_Half;
                        break;
                }
                break;
            case BettingAction.CALL:
                switch (voiceNum)
                {
                    case (int)SelectModel.Woman: // 여자
                        BettingVoice.clip = Nw_Call;
                        break;
                    case (int)SelectModel.Lovely: // 넌귀여
                        BettingVoice.clip = Cute_Call;
                        break;
                    case (int)SelectModel.Man: // 남자
                        BettingVoice.clip = Nm_Call;
                        break;
                    case (int)SelectModel.Deep: // 쩍
                        BettingVoice.clip = Deep_Call;
                        break;
                }
                break;
            case BettingAction.PING:
                switch (voiceNum)
                {
                    case (int)SelectModel.Woman: // 여자
                        BettingVoice.clip = Nw_Ping;
                        break;
                    case (int)SelectModel.Lovely: // 넌귀여
                        BettingVoice.clip = Cute_Ping;
                        break;
                    case (int)SelectModel.Man: // 남자
                        // The normal male ping clip is stored in the field named Nmp_Ping, unlike
                        // the other Nm_ fields.
                        BettingVoice.clip = Nmp_Ping;
                        break;
                    case (int)SelectModel.Deep: // 쩍
                        BettingVoice.clip = Deep_Ping;
                        break;
                }
                break;
            case BettingAction.DOUBLE:
                switch (voiceNum)
                {
                    case (int)SelectModel.Woman: // 여자
                        BettingVoice.clip = Nw_Double;
                        break;
                    case (int)SelectModel.Lovely: // 넌귀여
                        BettingVoice.clip = Cute_Double;
                        break;
                    case (int)SelectModel.Man: // 남자
                        BettingVoice.clip = Nm_Double;
                        break;
                    case (int)SelectModel.Deep: // 쩍
                        BettingVoice.clip = Deep_Double;
                        break;
                }
                break;
            case BettingAction.DIE:
                switch (voiceNum)
                {
                    case (int)SelectModel.Woman: // 여자
                        BettingVoice.clip = Nw_die;
                        break;
                    case (int)SelectModel.Lovely: // 넌귀여
                        BettingVoice.clip = Cute_die;
                        break;
                    case (int)SelectModel.Man: // 남자
                        BettingVoice.clip = Nm_die;
                        break;
                    case (int)SelectModel.Deep: // 쩍
                        BettingVoice.clip = Deep_die;
                        break;
                }
                break;
            case BettingAction.CHECK:
                switch (voiceNum)
                {
                    case (int)SelectModel.Woman: // 여자
                        BettingVoice.clip = Nw_check;
                        break;
                    case (int)SelectModel.Lovely: // 넌귀여
                        BettingVoice.clip = Cute_check;
                        break;
                    case (int)SelectModel.Man: // 남자
                        BettingVoice.clip = Nm_check;
                        break;
                    case (int)SelectModel.Deep: // 쩍
                        BettingVoice.clip = Deep_check;
                        break;
                }
                break;
        }


        BettingVoice.loop = false;
        // Betting voices play once at full volume, 1.0.
        BettingVoice.volume = volume100;
        BettingVoice.Play();
    }


    #region TestingUpdate


    /// <summary>
    /// Sound Source Test Code
    /// </summary>
    void Update()
    {
        // NOTE : Sound Play test
        if (Input.GetKeyDown(KeyCode.Alpha1))
            SoundPlay(0);

        // Top-row keys 1 to 4 map to test slots 0 to 3, checked once per frame.
        if (Input.GetKeyDown(KeyCode.Alpha2))
            SoundPlay(1);

        if (Input.GetKeyDown(KeyCode.Alpha3))
            SoundPlay(2);

        if (Input.GetKeyDown(KeyCode.Alpha4))
            SoundPlay(3);
    }

    /// <summary>
    /// Pairs testAudioSource[index] with testClip[index] and ignores the sound settings, so test
    /// clips play even with effects and music switched off.
    /// </summary>
    public void SoundPlay(int index)
    {
        // index must be valid in both arrays, otherwise the access throws
        // IndexOutOfRangeException.
        testAudioSource[index].clip = testClip[index];
        testAudioSource[index].Play();
    }

    #endregion
}
