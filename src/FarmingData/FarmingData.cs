// The namespace of the farming data: files name it in a using line and take nothing from it.
namespace FarmingData { }
