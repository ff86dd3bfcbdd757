// Stand-in for TMPro.TMP_LinkInfo: one <link> of a text: its id and, as parameter, the text it encloses.
namespace TMPro
{
    public struct TMP_LinkInfo
    {
        public string link;
        public string param;
    }
}
