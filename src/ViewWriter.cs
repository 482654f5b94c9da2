/// <summary>
/// Element settings and progress rows (SchemaLoader).
/// </summary>
internal interface ViewWriter
{
    void __n03aca5872b680bb77564b0e0(Document2 document, bool insert);

    void __nbea5bc2693549987a246d123(Document2 document, bool insert);

    void __n72d349f6adc0ac07d011ea58(Document2 document);

    void __n3b0142b878f775b2c085f7c9(Document2 document);

    void __ncb80274f10263935cbd8979c(RosterGroup group);
}
