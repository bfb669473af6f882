//WINDOW_TYPE
public enum WINDOW_TYPE
{
    /// <summary>
    /// -1 means no window. Main and modal windows use 0 and 1.
    /// </summary>
    None = -1,
    Main = 0,     //Main Window         
    Modal = 1,    //Popup Window
}
