/*
 * Serializable data shapes: a model holds keyed items, and each item holds a list of type and
 * string pairs.
 */
using System.Collections.Generic;

[System.Serializable]
public class WordInfoItemValueModel
{
    public string type;
    public string str;
}
[System.Serializable]
public class WordInfoItemModel
{
    public string key = string.Empty;
    public List<WordInfoItemValueModel> value;
}
[System.Serializable]
public class WordInfoModel
{
    public List<WordInfoItemModel> data;
}
