namespace Common.Json
{
    internal enum JsonTokenType
    {
        Null, 
        Bool, 
        Text, 
        Number, 
        Integer, 
        Unsigned, 
        GroupOpen, 
        GroupClose, 
        ArrayOpen, 
        ArrayClose, 
        Colon, 
        ListSeparator
    }
}
