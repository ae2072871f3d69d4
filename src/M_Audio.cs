/*
 * Plays sound effects and keeps the sound-effect and music on/off settings. Both settings are
 * stored in PlayerPrefs as 1 or 0, and their setters also show a black-line object when the
 * setting is off. PlayOneShot returns early when effects are off; otherwise it instantiates an
 * AudioSource prefab for the event. Awake writes each setting back to itself so the lines match
 * the saved state. Other code reaches the component through the lazily cached static I.
 */
using UnityEngine;

public class M_Audio : MonoBehaviour
{
    public AudioSource[] audioSourcePrefabs;
    public GameObject soundFXBlackLine;
    public GameObject musicBlackLine;
    public static M_Audio II;

    public bool SoundFxOnOff
    {
        get
        {
            // A missing key reads as 1, so both settings start enabled on first run.
            return PlayerPrefs.GetInt("SoundFxOnOff", 1) == 1 ? true : false;
        }
        set
        {
            PlayerPrefs.SetInt("SoundFxOnOff", value ? 1 : 0);
            soundFXBlackLine.SetActive(!value);
        }
    }

    public bool MusicOnOff
    {
        get
        {
            return PlayerPrefs.GetInt("MusicOnOff", 1) == 1 ? true : false;
        }
        set
        {
            PlayerPrefs.SetInt("MusicOnOff", value ? 1 : 0);
            musicBlackLine.SetActive(!value);
        }
    }

    /// <summary>
    /// Each call instantiates a new copy of a prefab, so overlapping events play at once.
    /// </summary>
    public void PlayOneShot(AudioEventName aEN)
    {

        if (!SoundFxOnOff)
        {
            return;
        }

        switch (aEN)
        {
            case AudioEventName.WhiteWallHit:
                // This sound plays only for two menu selections: full volume when SelectedSN00 is
                // 7 and 0.15 when it is 6, both with SelectedSN01 at -1; otherwise nothing plays.
                if (M_Menu.SelectedSN00 == 7 &&
                    M_Menu.SelectedSN01 == -1)
                {
                    Instantiate(audioSourcePrefabs[0]).volume = 1;
                }
                else if (M_Menu.SelectedSN00 == 6 &&
                    M_Menu.SelectedSN01 == -1)
                {
                    Instantiate(audioSourcePrefabs[0]).volume = .15f;
                }
                break;
            case AudioEventName.DiamondHit:
                Instantiate(audioSourcePrefabs[1]);
                break;
            case AudioEventName.WallHit:
                // The integer Random.Range excludes its maximum, so one of prefabs 2 to 6 is
                // chosen, with pitch varied by up to 5 percent.
                Instantiate(audioSourcePrefabs[Random.Range(2, 7)]).pitch = Random.Range(0.95f, 1.05f);
                break;
            case AudioEventName.WhitePointHit:
                // Pitch rises 0.025 per combo step, so a combo of 4 gives 1.1.
                Instantiate(audioSourcePrefabs[7]).pitch = 1 + M_Score.I.WhitePointCombo * 0.025f;
                break;
            case AudioEventName.GameOver:
                Instantiate(audioSourcePrefabs[8]);
                break;
            case AudioEventName.ShopItemUnlock:
                Instantiate(audioSourcePrefabs[9]);
                break;
            case AudioEventName.LevelUp:
                Instantiate(audioSourcePrefabs[10]);
                break;
            case AudioEventName.ButtonClick:
                Instantiate(audioSourcePrefabs[11]);
                break;
        }
    }

    public void ButtonClick()
    {
        PlayOneShot(AudioEventName.ButtonClick);
    }

    public void SoundFxToggle()
    {
        SoundFxOnOff = !SoundFxOnOff;
    }

    public void MusicToggle()
    {
        MusicOnOff = !MusicOnOff;
    }

    void Awake()
    {
        // Self-assignment runs the setters, so the black lines match the stored values at startup.
        MusicOnOff = MusicOnOff;
        SoundFxOnOff = SoundFxOnOff;
    }

    public static M_Audio I
    {
        // This needs a scene object named M_Audio; the component found is cached in II.
        get { if (!II) { II = GameObject.Find("M_Audio").GetComponent<M_Audio>(); } return II; }
    }
}
