/// <summary>
/// The guide's highlight: a widget that the guide anchors over one control (NGUI's SetAnchor, with
/// the edges moved by the offsets), so the mask leaves that control visible.
/// </summary>
public class UIMaskWidget : UIWidget
{
}
