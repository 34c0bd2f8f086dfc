/*
 * Parameterless delegate whose call yields an IJsonWrapper for the caller to use.
 */
namespace LitJson
{
    public delegate IJsonWrapper WrapperFactory ();
}
