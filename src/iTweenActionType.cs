/// <summary>
/// Lists eight kinds of animation action, each named for an iTween-style effect.
/// </summary>
public enum iTweenActionType{SCALE,ROTATE,BLINKEYE,ROTATE360,ROTATE360FLIPY,SHAKE,PUNCH,BLINK};
