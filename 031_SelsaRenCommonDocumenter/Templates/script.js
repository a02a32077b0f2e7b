var collapseImage = { src: "" };
function ExpandCollapseAll(src) {
    var divs = document.getElementsByTagName("div");
    for (var i = 0; i < divs.length; i++)
        if (divs[i].className == "Section")
            divs[i].style.display = divs[i].style.display == "none" ? "" : "none";
}
window.onload = function () {
/*COLLAPSESECTIONS*/
};
