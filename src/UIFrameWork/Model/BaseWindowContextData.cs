namespace UIFrameWork.Model {
// The window data base class
public class BaseWindowContextData {
   /// <summary>
   /// Screens subclass this to carry their own parameters; ShowWindowData.contextData holds the
   /// base type.
   /// </summary>
   public BaseWindowContextData() {}
}
}
