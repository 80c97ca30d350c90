/*
 * Registers the game's audio clips with Sound2D under string keys whenever the base GameSound
 * class runs InitSound. The background clip is registered as music and every other clip as a sound
 * effect. The nested GameSoundId constants are the keys that other classes pass to GameSound.Play,
 * so a key played anywhere must match one registered here.
 */
using UnityEngine;

public class Make7_GameSound : GameSound
{
    [SerializeField] private AudioClip _background;
    [SerializeField] private AudioClip _popupShow;
    [SerializeField] private AudioClip _pickupCell;
    [SerializeField] private AudioClip _dropCell;
    [SerializeField] private AudioClip _addCell;
    [SerializeField] private AudioClip _groupCell;
    [SerializeField] private AudioClip _newCell;
    [SerializeField] private AudioClip _combo;
    [SerializeField] private AudioClip _trash;
    [SerializeField] private AudioClip _rotate;
    [SerializeField] private AudioClip _boom;
    [SerializeField] private AudioClip _endGame;
    [SerializeField] private AudioClip _pressButton;
    [SerializeField] private AudioClip _getCoin;

    protected override void InitSound()
    {
        // The base class's registration runs first, before this class adds its own clips.
        base.InitSound();
        // Only this clip uses the Music type; the thirteen entries after it all use SFX.
        Sound2D.AddSound(GameSoundId.BACKGROUND, _background, Sound2D.AudioType.Music);
        Sound2D.AddSound(GameSoundId.POPUP_SHOW, _popupShow, Sound2D.AudioType.SFX);
        Sound2D.AddSound(GameSoundId.PICK_UP_CELL, _pickupCell, Sound2D.AudioType.SFX);
        Sound2D.AddSound(GameSoundId.DROP_CELL, _dropCell, Sound2D.AudioType.SFX);
        Sound2D.AddSound(GameSoundId.ADD_CELL, _addCell, Sound2D.AudioType.SFX);
        Sound2D.AddSound(GameSoundId.GROUP_CELL, _groupCell, Sound2D.AudioType.SFX);
        Sound2D.AddSound(GameSoundId.NEW_CELL, _newCell, Sound2D.AudioType.SFX);
        Sound2D.AddSound(GameSoundId.COMBO, _combo, Sound2D.AudioType.SFX);
        Sound2D.AddSound(GameSoundId.TRASH, _trash, Sound2D.AudioType.SFX);
        Sound2D.AddSound(GameSoundId.ROTATE, _rotate, Sound2D.AudioType.SFX);
        Sound2D.AddSound(GameSoundId.BOOM, _boom, Sound2D.AudioType.SFX);
        Sound2D.AddSound(GameSoundId.END_GAME, _endGame, Sound2D.AudioType.SFX);
        Sound2D.AddSound(GameSoundId.PRESS_BUTTON, _pressButton, Sound2D.AudioType.SFX);
        Sound2D.AddSound(GameSoundId.GET_COIN, _getCoin, Sound2D.AudioType.SFX);
    }

    /// <summary>
    /// The keys are plain strings, so a lookup matches only if the text is identical. Using these
    /// constants instead of literals keeps call sites and registration in step.
    /// </summary>
    public class GameSoundId
    {
        public const string BACKGROUND = "Background";
        public const string POPUP_SHOW = "PopupShow";
        public const string PICK_UP_CELL = "PickupCell";
        public const string DROP_CELL = "DropCell";
        public const string ADD_CELL = "AddCell";
        public const string GROUP_CELL = "GroupCell";
        public const string NEW_CELL = "NewCell";
        public const string COMBO = "Combo";
        public const string TRASH = "Trash";
        public const string ROTATE = "Rotate";
        public const string BOOM = "Boom";
        public const string END_GAME = "EndGame";
        public const string PRESS_BUTTON = "PressButton";
        public const string GET_COIN = "GetCoin";
    }
}
