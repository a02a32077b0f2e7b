// a namespace the files import and that holds nothing they use
namespace SelsaRen.Services { }
