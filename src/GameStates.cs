/// <summary>
/// Values follow member order, and Unity serializes enum fields as ints, so add new states last.
/// </summary>
public enum GameStates
{
    /// <summary>
    /// Value 0, which unset fields start with.
    /// </summary>
    none,
    initialize,
    instantiate,
    initialize_instantiated,
    welcome_screen,
    play_game,
    prepare_game,
    prepare_designedgame,
    play_designed_game,
    deathscreen,
    playerappearing,
    moveCameraToPlayer,
    pick_leveltype,
    shop_display,
    winScreen,
    options_menu,
    options_about,
    options_options,
    player_model_select_screen,
    ready_to_instantiate,
    shop_real,
    prepare_randomgame,
    play_randomgame,
    randomgame_deathscreen,
    randomgame_ready,
    hangar_only
}

/// <summary>
/// The option screen open over the game; StateManager reads none as no option open.
/// </summary>
public enum OptionStates {none, sound, controls, about}
