using UnityEngine;

/// <summary>
/// Tells the labels that show a data source that its value changed.
/// </summary>
public class SHLabelDataSource
{
    public static event DataChanged dataChangedEvent;

    public static void SendNotification(string datasourceID)
    {
        if (dataChangedEvent != null)
        {
            dataChangedEvent(datasourceID);
        }
    }
}
