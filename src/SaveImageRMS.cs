/// <summary>
/// Saves the images that arrived from the server into local storage: by id (vecSaveImage, read
/// back by ObjectData.getFromRms(type, id)) or by name (vecSaveImagePath, read back by
/// ObjectData.getFromRms(type, path)). Each queue holds idSaveImage entries; the game thread fills
/// them and start empties them, so the queues are only touched from that thread.
/// </summary>
public class SaveImageRMS
{
    public static mVector vecSaveImage = new mVector("SaveImageRMS vecSaveImage");

    public static mVector vecSaveImagePath = new mVector("SaveImageRMS vecSaveImagePath");

    /// <summary>
    /// Saves every queued image, oldest first, and empties both queues; images that arrive later
    /// wait for the next call.
    /// </summary>
    public void start()
    {
        while (SaveImageRMS.vecSaveImage.size() > 0)
        {
            idSaveImage item = (idSaveImage)SaveImageRMS.vecSaveImage.elementAt(0);
            SaveImageRMS.vecSaveImage.removeElementAt(0);
            ObjectData.setToRms(item.mbytImage, item.id);
        }
        while (SaveImageRMS.vecSaveImagePath.size() > 0)
        {
            idSaveImage item = (idSaveImage)SaveImageRMS.vecSaveImagePath.elementAt(0);
            SaveImageRMS.vecSaveImagePath.removeElementAt(0);
            ObjectData.setToRms_path(item.mbytImage, item.path);
        }
    }
}
