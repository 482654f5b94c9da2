/*
 * Command that adds its container to the document on begin and removes it on end, toggling
 * isActive; it starts disabled, and its name embeds the container's title.
 */
using System;

sealed class BookingCommand : ProcessorBase
{
    ItemContainer _resource;
    Document2 _rp;

    public BookingCommand(ItemContainer p, Document2 a)
    {
        _resource = p;
        name = FormatText(Strings.Panel_Timeline_CommandStrip_ResourceProperties, new string[] { p.GetTitle() });
        _rp = a;
        enabled = false;
    }

    protected override Int32 OnBegin()
    {
        _rp.AddContainer(_resource);
        isActive = true;

        return 0;
    }

    protected override Int32 OnEnd()
    {
        _rp.RemoveContainer(_resource);
        isActive = false;
        return 0;
    }
}
