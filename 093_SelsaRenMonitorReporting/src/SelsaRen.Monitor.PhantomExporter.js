// phantomjs SelsaRen.Monitor.PhantomExporter.js <page url> <pdf path> <report name> <user> <date> <time...>
var system = require('system');
var page = require('webpage').create();
var url = system.args[1];
var pdfPath = system.args[2];
var reportName = system.args[3];
var footer = system.args.slice(4).join(' ');

page.paperSize = {
    format: 'A4',
    orientation: 'portrait',
    margin: '1cm',
    header: {
        height: '1cm',
        contents: phantom.callback(function () { return reportName; })
    },
    footer: {
        height: '1cm',
        contents: phantom.callback(function (pageNum, numPages) { return footer + ' ' + pageNum + '/' + numPages; })
    }
};

page.open(url, function (status) {
    if (status !== 'success') {
        phantom.exit(1);
        return;
    }
    // charts draw after load
    window.setTimeout(function () {
        page.render(pdfPath, { format: 'pdf' });
        phantom.exit(0);
    }, 1000);
});
