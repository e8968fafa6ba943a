namespace FasterWPFDemo.UserControls
{
    /// <summary>
    /// Every tab's user control: its key, and LoadUserControl, which builds its content once the
    /// key is set.
    /// </summary>
    public interface IUserControlGuid
    {
        string UserControlGuid { get; set; }
        void LoadUserControl();
    }
}
