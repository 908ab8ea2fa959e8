/*
 * Gift box asset with an inspector action that exports its data through
 * RemoteSettingsDataGenerator under the name GiftData.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "RemoteSettingsGiftBox", menuName = "GiftBox/RemoteSettingsGiftBox")]
public class RemoteSettingsGiftBox : GiftBox
{
    [EasyEditor.Inspector]
    public void GenerateRemoteDataJSON()
    {
        RemoteSettingsDataGenerator.GenerateRemoteSettingsData(this, "GiftData");
    }
}
