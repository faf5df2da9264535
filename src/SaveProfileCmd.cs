/*
 * Command carrying a profile id, its data string and optional AMF metadata, which stays null when
 * omitted.
 */
using TalriTec.Data.Commands;
using Interlace.Amf;

public class SaveProfileCmd : BaseCommand
{
    public string cmd = "saveProfile";
    public string id;
    public string data;
    public AmfArray meta;

    public SaveProfileCmd(string id, string data, AmfArray meta = null)
    {
        this.id = id;
        this.data = data;
        this.meta = meta;
    }
}
